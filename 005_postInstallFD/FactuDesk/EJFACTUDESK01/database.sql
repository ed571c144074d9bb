-- Sample company database (EJFACTUDESK01): the schema and the catalog rows FactuDesk needs.
-- Built with sqlite3 into database.dge, the file the Jet stand-in opens. Jet types are kept where
-- SQLite takes them; YESNO columns read back as booleans (-1 is true); memo columns are LONGTEXT.
-- Columns and tables that postInstallFD adds itself (the notary tables, EdoProv.CodigoSAT,
-- Pais.Abreviacion, Emisor.Adscripcion/NumeroNotaria/EntidadFederativa/VersionCFDIN,
-- Comprobante.FK_Operacion, Domicilio.Localidad) are left to it.

CREATE TABLE Configuracion (Sys_PK INTEGER PRIMARY KEY AUTOINCREMENT, Sys_TimeStamp DATETIME, Sys_GUID TEXT(32), Sys_DTCreated DATETIME, Nombre TEXT(255), Valor LONGTEXT);

CREATE TABLE Plantilla (Sys_PK INTEGER PRIMARY KEY AUTOINCREMENT, Sys_TimeStamp DATETIME, Sys_GUID TEXT(32), Sys_DTCreated DATETIME, Nombre TEXT(255), Archivo TEXT(255));
CREATE TABLE DPlantilla (Sys_PK INTEGER PRIMARY KEY AUTOINCREMENT, Sys_TimeStamp DATETIME, Sys_GUID TEXT(32), Sys_DTCreated DATETIME, IPlantilla INTEGER, Nombre TEXT(255), SqlInfo LONGTEXT);

CREATE TABLE Pais (Sys_PK INTEGER PRIMARY KEY AUTOINCREMENT, Sys_TimeStamp DATETIME, Sys_GUID TEXT(32), Sys_DTCreated DATETIME, Codigo TEXT(20), Nombre TEXT(100));
INSERT INTO Pais (Sys_PK, Codigo, Nombre) VALUES (1, '001', 'México');

CREATE TABLE EdoProv (Sys_PK INTEGER PRIMARY KEY AUTOINCREMENT, Sys_TimeStamp DATETIME, Sys_GUID TEXT(32), Sys_DTCreated DATETIME, Codigo TEXT(20), Nombre TEXT(100), IPais INTEGER);
INSERT INTO EdoProv (Codigo, Nombre, IPais) VALUES
('MXAgs', 'Aguascalientes', 1),
('MXB.C', 'Baja California', 1),
('MXB.C.S', 'Baja California Sur', 1),
('MXCamp', 'Campeche', 1),
('MXCoah', 'Coahuila', 1),
('MXChih', 'Chihuahua', 1),
('MXCol', 'Colima', 1),
('MXChis', 'Chiapas', 1),
('MXD.F', 'Distrito Federal', 1),
('MXDgo', 'Durango', 1),
('MXGro', 'Guerrero', 1),
('MXGto', 'Guanajuato', 1),
('MXHgo', 'Hidalgo', 1),
('MXJal', 'Jalisco', 1),
('MXMéx', 'México', 1),
('MXMich', 'Michoacán', 1),
('MXMor', 'Morelos', 1),
('MXN.L', 'Nuevo León', 1),
('MXNay', 'Nayarit', 1),
('MXOax', 'Oaxaca', 1),
('MXPue', 'Puebla', 1),
('MXQro', 'Querétaro', 1),
('MXQ.Ro', 'Quintana Roo', 1),
('MXS.L.P', 'San Luis Potosí', 1),
('MXSin', 'Sinaloa', 1),
('MXSon', 'Sonora', 1),
('MXTab', 'Tabasco', 1),
('MXTamps', 'Tamaulipas', 1),
('MXTlax', 'Tlaxcala', 1),
('MXVer', 'Veracruz', 1),
('MXYuc', 'Yucatán', 1),
('MXZac', 'Zacatecas', 1);

CREATE TABLE Ciudad (Sys_PK INTEGER PRIMARY KEY AUTOINCREMENT, Sys_TimeStamp DATETIME, Sys_GUID TEXT(32), Sys_DTCreated DATETIME, Nombre TEXT(100), Estado INTEGER);
INSERT INTO Ciudad (Sys_PK, Nombre, Estado) VALUES (1, 'Guadalajara', 14), (2, 'Monterrey', 19), (3, 'Ciudad de México', 9), (4, 'Aguascalientes', 1);

CREATE TABLE Domicilio (Sys_PK INTEGER PRIMARY KEY AUTOINCREMENT, Sys_TimeStamp DATETIME, Sys_GUID TEXT(32), Sys_DTCreated DATETIME, DirCalle TEXT(100), DirNoExt TEXT(20), DirNoInt TEXT(20), Colonia TEXT(100), CPostal TEXT(10), ICiudad INTEGER, Notas LONGTEXT);
INSERT INTO Domicilio (Sys_PK, DirCalle, DirNoExt, Colonia, CPostal, ICiudad) VALUES (1, 'Av. Juárez', '100', 'Centro', '44100', 1);

CREATE TABLE Emisor (Sys_PK INTEGER PRIMARY KEY AUTOINCREMENT, Sys_TimeStamp DATETIME, Sys_GUID TEXT(32), Sys_DTCreated DATETIME, RFC TEXT(20), CURP TEXT(20), NombreFiscal TEXT(255), NombreComercial TEXT(255), eMail TEXT(100), Telefono TEXT(50), Fax TEXT(50), Notas LONGTEXT, uf_Logo BLOB, DomicilioFiscal INTEGER, DomicilioExpedicion INTEGER, DFiscalComoDExpedicion YESNO);
INSERT INTO Emisor (Sys_PK, RFC, NombreFiscal, NombreComercial, DomicilioFiscal, DomicilioExpedicion, DFiscalComoDExpedicion) VALUES (1, 'AAA010101AAA', 'EMPRESA DE EJEMPLO SA DE CV', 'EJEMPLO', 1, 1, -1);

CREATE TABLE Comprobante (Sys_PK INTEGER PRIMARY KEY AUTOINCREMENT, Sys_TimeStamp DATETIME, Sys_GUID TEXT(32), Sys_DTCreated DATETIME, Sys_Info TEXT(255), Documento INTEGER, Block INTEGER, Folio INTEGER, FechaHora DATETIME, Cliente INTEGER, Subtotal DOUBLE, Descuentos DOUBLE, Impuesto1 DOUBLE, Impuesto2 DOUBLE, IEPS DOUBLE, ISH DOUBLE, RetencionISR DOUBLE, RetencionIVA DOUBLE, Notas LONGTEXT, Status INTEGER, XMLFormaPago TEXT(255), XMLMetodoPago TEXT(255), XMLCondicionesPago TEXT(255), XMLNumeroCuentaPago TEXT(255), NumeroCuentaPredial TEXT(255), TipoCambio DOUBLE, IDivisa INTEGER, FechaCancelacion DATETIME);
