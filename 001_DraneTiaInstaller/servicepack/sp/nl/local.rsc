Dutch resources, service pack C.
