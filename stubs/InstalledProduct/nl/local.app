Dutch application texts (installed copy).
