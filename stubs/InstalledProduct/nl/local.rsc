Dutch resources (installed copy).
