English (UK) resources, service pack C.
