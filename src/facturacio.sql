CREATE TABLE IF NOT EXISTS clients (
    codi INTEGER PRIMARY KEY, nom TEXT, direccio TEXT, poblacio TEXT, provincia TEXT,
    CP TEXT, pais TEXT, CIF TEXT, email TEXT);

CREATE TABLE IF NOT EXISTS productes (codi INTEGER PRIMARY KEY, nom TEXT, preu DECIMAL);

CREATE TABLE IF NOT EXISTS factures (
    numero INT PRIMARY KEY, codiClient INT REFERENCES clients(codi), data DATETIME, status TEXT,
    importNet DECIMAL, tipusIVA TEXT, percentatgeIVA DECIMAL, tipusIRPF SMALLINT, percentatgeIRPF DECIMAL,
    importIVA DECIMAL, importIRPF DECIMAL, baseImposable DECIMAL, importTotal DECIMAL,
    nomClient TEXT, direccioClient TEXT, CPclient TEXT, poblacioClient TEXT, provinciaClient TEXT,
    paisClient TEXT, CIFclient TEXT, dataCobrament DATETIME, importCobrat DECIMAL,
    observacionsCobrament TEXT, codiFormaPagament SMALLINT, nomFormaPagament TEXT);

CREATE TABLE IF NOT EXISTS factures_linies (
    numero INT REFERENCES factures(numero) ON DELETE CASCADE, numerador INT, codiProducte INT,
    nomProducte TEXT, quantitat DECIMAL, preu DECIMAL, importNet DECIMAL,
    PRIMARY KEY (numero, numerador));

CREATE TABLE IF NOT EXISTS parametres (
    empresa TEXT, codi INTEGER PRIMARY KEY, numeroFactura INT, tipusIVA TEXT,
    percentatgeIRPF DECIMAL, exemptIRPF BOOLEAN, formaPagament TEXT);
INSERT OR IGNORE INTO parametres VALUES ('', 1, 0, '0', 0, 0, '0');

CREATE TABLE IF NOT EXISTS tipusIVA (codi TEXT PRIMARY KEY, nom TEXT, percentatge DECIMAL);
INSERT OR IGNORE INTO tipusIVA VALUES
    ('21', 'General 21 %', 21), ('10', 'Reducido 10 %', 10), ('4', 'Superreducido 4 %', 4), ('0', 'Exento 0 %', 0);

CREATE TABLE IF NOT EXISTS formesPagament (codi TEXT PRIMARY KEY, nom TEXT);
INSERT OR IGNORE INTO formesPagament VALUES
    ('1', 'Contado'), ('2', 'Transferencia bancaria'), ('3', 'Recibo domiciliado'), ('4', 'Tarjeta');
