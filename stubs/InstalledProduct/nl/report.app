Dutch report texts (installed copy).
