-- Esquema y datos iniciales de CloudManager (PostgreSQL). Se puede cargar varias veces.
CREATE TABLE IF NOT EXISTS "Servidor" (
    "Id" serial PRIMARY KEY,
    "Nombre" text NOT NULL,
    "Ip" text NOT NULL
);

CREATE TABLE IF NOT EXISTS "Usuario" (
    "Id" serial PRIMARY KEY,
    "Nombre" text NOT NULL,
    "Clave" text NOT NULL,
    "NivelId" integer NOT NULL
);

INSERT INTO "Servidor" ("Id", "Nombre", "Ip") VALUES
    (1, 'Respaldo local', '127.0.0.1'),
    (2, 'Respaldo central', '192.0.2.10'),
    (3, 'Respaldo sucursal', '192.0.2.20')
ON CONFLICT ("Id") DO NOTHING;

INSERT INTO "Usuario" ("Id", "Nombre", "Clave", "NivelId") VALUES
    (1, 'Operador', 'operador', 1),
    (2, 'Supervisor', 'supervisor', 2),
    (3, 'Administrador', 'administrador', 3),
    (4, 'Sistemas', 'sistemas', 4)
ON CONFLICT ("Id") DO NOTHING;
