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

-- Invoicing (CFDFunctions cGenCFDI, UIInvoice, the print templates of postInstallFD).
CREATE TABLE Cliente (Sys_PK INTEGER PRIMARY KEY AUTOINCREMENT, Sys_TimeStamp DATETIME, Sys_GUID TEXT(32), Sys_DTCreated DATETIME, NombreFiscal TEXT(255), NombreComercial TEXT(255), RFC TEXT(20), CURP TEXT(20), Domicilio1 INTEGER, Codigo TEXT(20), eMail TEXT(100));
CREATE TABLE Producto (Sys_PK INTEGER PRIMARY KEY AUTOINCREMENT, Sys_TimeStamp DATETIME, Sys_GUID TEXT(32), Sys_DTCreated DATETIME, Codigo TEXT(50), Descripcion TEXT(255), Unidad TEXT(50), Precio DOUBLE, Impuesto1 DOUBLE, Impuesto2 DOUBLE);
CREATE TABLE DComprobante (Sys_PK INTEGER PRIMARY KEY AUTOINCREMENT, Sys_TimeStamp DATETIME, Sys_GUID TEXT(32), Sys_DTCreated DATETIME, FKComprobante INTEGER, IProducto INTEGER, Cantidad DOUBLE, Unidad TEXT(50), Precio DOUBLE, Impuesto1 DOUBLE, RetencionISR DOUBLE, RetencionIVA DOUBLE, Notas LONGTEXT);

-- Local taxes of a document: a negative Importe is a withholding, a positive one a transfer.
CREATE TABLE OtrosImpuestosLocales (Sys_PK INTEGER PRIMARY KEY AUTOINCREMENT, Sys_TimeStamp DATETIME, Sys_GUID TEXT(32), Sys_DTCreated DATETIME, FK_Comprobante INTEGER, Nombre TEXT(100), Tasa DOUBLE, Importe DOUBLE);
CREATE VIEW qrySumOtrosImpuestosLocales AS SELECT FK_Comprobante, SUM(CASE WHEN Importe<0 THEN -Importe ELSE 0 END) AS ImpLocalRetenciones, SUM(CASE WHEN Importe>0 THEN Importe ELSE 0 END) AS ImpLocalTraslados FROM OtrosImpuestosLocales GROUP BY FK_Comprobante;

CREATE TABLE Regimenemisor (Sys_PK INTEGER PRIMARY KEY AUTOINCREMENT, Sys_TimeStamp DATETIME, Sys_GUID TEXT(32), Sys_DTCreated DATETIME, regimen TEXT(255));
INSERT INTO Regimenemisor (regimen) VALUES ('Régimen General de Ley Personas Morales');

-- Currencies (Comprobante.IDivisa); Codigo is the Moneda of the CFDI.
CREATE TABLE Divisa (Sys_PK INTEGER PRIMARY KEY AUTOINCREMENT, Sys_TimeStamp DATETIME, Sys_GUID TEXT(32), Sys_DTCreated DATETIME, Codigo TEXT(10), Nombre TEXT(100));
INSERT INTO Divisa (Sys_PK, Codigo, Nombre) VALUES (1, 'MXN', 'Peso mexicano'), (2, 'USD', 'Dólar estadounidense');

-- Seal certificates. Row 1 is the sample certificate of cer_digital_ejemplo_SAT; the paths of its
-- files (.cer, .key, .pfx) and its hidden password depend on where the company folder lies, so
-- they are filled when the certificate is set up for the company.
CREATE TABLE ut_CFDInfo (Sys_PK INTEGER PRIMARY KEY AUTOINCREMENT, Sys_TimeStamp DATETIME, Sys_GUID TEXT(32), Sys_DTCreated DATETIME, uf_noCertificado TEXT(20), uf_Certificado TEXT(255), uf_LLavePrivada TEXT(255), uf_Clave TEXT(255), uf_PFX TEXT(255));
INSERT INTO ut_CFDInfo (Sys_PK, uf_noCertificado) VALUES (1, '30001000000500003416');
CREATE TABLE ut_CFDFolio (Sys_PK INTEGER PRIMARY KEY AUTOINCREMENT, Sys_TimeStamp DATETIME, Sys_GUID TEXT(32), Sys_DTCreated DATETIME, uf_Serie TEXT(10), uf_anoaprobacion INTEGER, uf_noaprobacion INTEGER, uf_CFDInfo INTEGER);

-- Numbering blocks per document (1 invoice, 2 credit note, 3 receipt); uf_CFDI_Info > 0 makes a CFDI block.
CREATE TABLE BlockDocumentos (Sys_PK INTEGER PRIMARY KEY AUTOINCREMENT, Sys_TimeStamp DATETIME, Sys_GUID TEXT(32), Sys_DTCreated DATETIME, Documento INTEGER, Serie TEXT(10), FUltimo INTEGER, uf_CFDFolio INTEGER, uf_CFDI_Info INTEGER);
INSERT INTO BlockDocumentos (Sys_PK, Documento, Serie, FUltimo, uf_CFDI_Info) VALUES (1, 1, 'F', 0, 1), (2, 2, 'NC', 0, 1), (3, 3, 'R', 0, 1);
CREATE TABLE ut_FoliosCBB (Sys_PK INTEGER PRIMARY KEY AUTOINCREMENT, Sys_TimeStamp DATETIME, Sys_GUID TEXT(32), Sys_DTCreated DATETIME, uf_BlockDoc INTEGER, uf_Serie TEXT(10), uf_NumAprobacion TEXT(20), uf_FechaAprobacion DATETIME, uf_FolioInicial INTEGER, uf_FolioFinal INTEGER, uf_CBB BLOB);

-- The electronic document of a sale (uf_IVenta); uf_Tipo 3 is a CFDI, uf_CanceladoSAT 1 cancelled,
-- uf_AcuseCancelacion the cancel acknowledgement, uf_Estado the state of a CFD in the monthly log.
CREATE TABLE ut_CFD (Sys_PK INTEGER PRIMARY KEY AUTOINCREMENT, Sys_TimeStamp DATETIME, Sys_GUID TEXT(32), Sys_DTCreated DATETIME, uf_IVenta INTEGER, uf_Tipo INTEGER, uf_CFDFolio INTEGER, uf_CFDI_Info INTEGER, uf_CadenaOriginal LONGTEXT, uf_SelloDigital LONGTEXT, uf_FolioSAT TEXT(40), uf_NoCertificadoSAT TEXT(20), uf_FechaHoraCerSAT DATETIME, uf_SelloDigitalSAT LONGTEXT, uf_CadenaOriginalSAT LONGTEXT, uf_CBB BLOB, uf_CanceladoSAT INTEGER, uf_AcuseCancelacion LONGTEXT, uf_Estado INTEGER);

-- CFDIRetencionesPagos, complements: one row per certificate (FK_Constancia_Complemento ->
-- ut_ConstanciaRP.Sys_PK) for each complement dialog; flags are 'SI'/'NO' text, Premios keeps the
-- state key as a number.
CREATE TABLE ut_crpc_ArrendFideicom (Sys_PK INTEGER PRIMARY KEY AUTOINCREMENT, Sys_TimeStamp DATETIME, Sys_GUID TEXT(32), Sys_DTCreated DATETIME, Sys_DTExported DATETIME, PagProvEfectPorFiduc CURRENCY, RendimFideicom CURRENCY, DeduccCorresp CURRENCY, MontTotRet CURRENCY, MontResFiscDistFibras CURRENCY, MontOtrosConceptDistr CURRENCY, DescrMontOtrosConceptDistr TEXT(255), FK_Constancia_Complemento INTEGER);
CREATE TABLE ut_crpc_Dividendos (Sys_PK INTEGER PRIMARY KEY AUTOINCREMENT, Sys_TimeStamp DATETIME, Sys_GUID TEXT(32), Sys_DTCreated DATETIME, Sys_DTExported DATETIME, CveTipDivOUtil TEXT(2), MontISRAcredRetMexico CURRENCY, MontISRAcredRetExtranjero CURRENCY, MontRetExtDivExt CURRENCY, TipoSocDistrDiv TEXT(50), MontISRAcredNal CURRENCY, MontDivAcumNal CURRENCY, MontDivAcumExt CURRENCY, ProporcionRem DOUBLE, CadenaOriginal LONGTEXT, FK_Constancia_Complemento INTEGER);
CREATE TABLE ut_crpc_EnajenacionAcciones (Sys_PK INTEGER PRIMARY KEY AUTOINCREMENT, Sys_TimeStamp DATETIME, Sys_GUID TEXT(32), Sys_DTCreated DATETIME, Sys_DTExported DATETIME, ContratoIntermediacion TEXT(255), Ganancia CURRENCY, Perdida CURRENCY, FK_Constancia_Complemento INTEGER);
CREATE TABLE ut_crpc_InteresesHipotec (Sys_PK INTEGER PRIMARY KEY AUTOINCREMENT, Sys_TimeStamp DATETIME, Sys_GUID TEXT(32), Sys_DTCreated DATETIME, Sys_DTExported DATETIME, CreditoDeInstFinanc TEXT(2), SaldoInsoluto CURRENCY, PropDeducDelCredit DOUBLE, MontTotIntNominalesDev CURRENCY, MontTotIntNominalesDevYPag CURRENCY, MontTotIntRealPagDeduc CURRENCY, NumContrato TEXT(255), FK_Constancia_Complemento INTEGER);
CREATE TABLE ut_crpc_PagosExtranjeros (Sys_PK INTEGER PRIMARY KEY AUTOINCREMENT, Sys_TimeStamp DATETIME, Sys_GUID TEXT(32), Sys_DTCreated DATETIME, Sys_DTExported DATETIME, EsBenefEfectDelCobro TEXT(2), nobenef_PaisDeResidParaEfecFisc TEXT(5), nobener_ConceptoPago TEXT(5), nobenef_DescripcionConcepto TEXT(255), benef_RFC TEXT(13), benef_CURP TEXT(18), benef_NomDenRazSocB TEXT(255), benef_ConceptoPago TEXT(5), benef_DescripcionConcepto TEXT(255), FK_Constancia_Complemento INTEGER);
CREATE TABLE ut_crpc_PlanesRetiro (Sys_PK INTEGER PRIMARY KEY AUTOINCREMENT, Sys_TimeStamp DATETIME, Sys_GUID TEXT(32), Sys_DTCreated DATETIME, Sys_DTExported DATETIME, SistemaFinanc TEXT(2), MontTotAportAnioInmAnterior CURRENCY, MontIntRealesDevengAniooInmAnt CURRENCY, HuboRetirosAnioInmAntPer TEXT(2), MontTotRetiradoAnioInmAntPer CURRENCY, MontTotExentRetiradoAnioInmAnt CURRENCY, MontTotExedenteAnioInmAnt CURRENCY, HuboRetirosAnioInmAnt TEXT(2), MontTotRetiradoAnioInmAnt CURRENCY, FK_Constancia_Complemento INTEGER);
CREATE TABLE ut_crpc_Premios (Sys_PK INTEGER PRIMARY KEY AUTOINCREMENT, Sys_TimeStamp DATETIME, Sys_GUID TEXT(32), Sys_DTCreated DATETIME, Sys_DTExported DATETIME, EntidadFederativa INTEGER, MontTotPago CURRENCY, MontTotPagoGrav CURRENCY, MontTotPagoExent CURRENCY, FK_Constancia_Complemento INTEGER);
CREATE TABLE ut_crpc_Intereses (Sys_PK INTEGER PRIMARY KEY AUTOINCREMENT, Sys_TimeStamp DATETIME, Sys_GUID TEXT(32), Sys_DTCreated DATETIME, Sys_DTExported DATETIME, SistFinanciero TEXT(2), RetiroAORESRetInt TEXT(2), OperFinancDerivad TEXT(2), MontIntNominal CURRENCY, MontIntReal CURRENCY, Perdida CURRENCY, FK_Constancia_Complemento INTEGER);
CREATE TABLE ut_crpc_FideicomNoEmp (Sys_PK INTEGER PRIMARY KEY AUTOINCREMENT, Sys_TimeStamp DATETIME, Sys_GUID TEXT(32), Sys_DTCreated DATETIME, Sys_DTExported DATETIME, ing_MontTotEntradasPeriodo CURRENCY, ing_PartPropAcumDelFideicom CURRENCY, ing_PropDelMontTot DOUBLE, ing_Concepto TEXT(100), ded_MontTotEgresPeriodo CURRENCY, ded_PartPropDelFideicom CURRENCY, ded_PropDelMontTot DOUBLE, ded_ConceptoS TEXT(100), ret_MontRetRelPagFideic CURRENCY, ret_DescRetRelPagFideic LONGTEXT, FK_Constancia_Complemento INTEGER);
CREATE TABLE ut_crpc_OperConDerivados (Sys_PK INTEGER PRIMARY KEY AUTOINCREMENT, Sys_TimeStamp DATETIME, Sys_GUID TEXT(32), Sys_DTCreated DATETIME, Sys_DTExported DATETIME, MontGanAcum CURRENCY, MontPerdDed CURRENCY, FK_Constancia_Complemento INTEGER);
CREATE TABLE ut_crpc_SectorFinanciero (Sys_PK INTEGER PRIMARY KEY AUTOINCREMENT, Sys_TimeStamp DATETIME, Sys_GUID TEXT(32), Sys_DTCreated DATETIME, Sys_DTExported DATETIME, IdFideicom TEXT(20), NomFideicom TEXT(100), DescripFideicom LONGTEXT, FK_Constancia_Complemento INTEGER);

-- CFDFunctions: the company's settings that CFDFunctions.cVars names (Configuracion.Nombre);
-- %RECURSOS% stands for the resource folder (%APPDATA%\FactuDesk). PAC.* is the company's account with
-- the PAC (the stand-in service of stubs/Services accepts this one).
INSERT INTO Configuracion (Sys_GUID, Nombre, Valor) VALUES ('9F3A1C2E5B7D4E6F8A0B1C2D3E4F5A61', 'Adic.XSLT_CFDI', '%RECURSOS%\CFDI\xslt\cadenaoriginal_3_2.xslt'),
  ('9F3A1C2E5B7D4E6F8A0B1C2D3E4F5A62', 'Timbres.GeneracionAutomatica', '0'),
  ('9F3A1C2E5B7D4E6F8A0B1C2D3E4F5A63', 'Adic.ConcatenarNotas', '0'),
  ('9F3A1C2E5B7D4E6F8A0B1C2D3E4F5A64', 'Adic.CadenaUnion', ' '),
  ('9F3A1C2E5B7D4E6F8A0B1C2D3E4F5A65', 'XML.FormatoNumeros', '0'),
  ('9F3A1C2E5B7D4E6F8A0B1C2D3E4F5A66', 'XML.DecimalesMonto', '2'),
  ('9F3A1C2E5B7D4E6F8A0B1C2D3E4F5A67', 'XML.DecimalesVolumen', '2'),
  ('9F3A1C2E5B7D4E6F8A0B1C2D3E4F5A68', 'CFDI.CarpetaCopias', '%RECURSOS%\CFDI\Copias'),
  ('9F3A1C2E5B7D4E6F8A0B1C2D3E4F5A69', 'PAC.NIC', 'FACTUDESK01'),
  ('9F3A1C2E5B7D4E6F8A0B1C2D3E4F5A6A', 'PAC.Sucursal', '1'),
  ('9F3A1C2E5B7D4E6F8A0B1C2D3E4F5A6B', 'PAC.Password', 'pruebas01');

-- CFDIRetencionesPagos, the certificates. ut_ConstanciaRP is a certificate (Block -> BlockDocumentos,
-- Receptor -> Cliente; Sys_Deleted -1 hides it), ut_DConstanciaRP its withheld taxes, and
-- ut_crpc_TimbreFiscalDigital the stamp of a stamped one (FK_Constancia_Complemento -> ut_ConstanciaRP).
CREATE TABLE ut_ConstanciaRP (Sys_PK INTEGER PRIMARY KEY AUTOINCREMENT, Sys_TimeStamp DATETIME, Sys_GUID TEXT(32), Sys_DTCreated DATETIME, Sys_DTExported DATETIME, Sys_Deleted YESNO DEFAULT 0, Block INTEGER, Folio INTEGER, FechaEmision DATETIME, Receptor INTEGER, ReceptorExtrajnero YESNO DEFAULT 0, CveRetencion TEXT(2), DescRetencion TEXT(255), montoTotOperacion CURRENCY, montoTotGravado CURRENCY, montoTotExent CURRENCY, montoTotRet CURRENCY, MesIni INTEGER, MesFin INTEGER, Ejercicio INTEGER, NumCert TEXT(20), HasTFD YESNO DEFAULT 0, HasCFD YESNO DEFAULT 0, HasComplemento YESNO DEFAULT 0, CadenaOriginal LONGTEXT, CFDPath TEXT(255));
CREATE TABLE ut_DConstanciaRP (Sys_PK INTEGER PRIMARY KEY AUTOINCREMENT, Sys_TimeStamp DATETIME, Sys_GUID TEXT(32), Sys_DTCreated DATETIME, Sys_DTExported DATETIME, BaseRet CURRENCY, Impuesto TEXT(2), montoRet CURRENCY, TipoPagoRet TEXT(50), FK_ConstanciaRP_Detalle INTEGER);
CREATE TABLE ut_crpc_TimbreFiscalDigital (Sys_PK INTEGER PRIMARY KEY AUTOINCREMENT, Sys_TimeStamp DATETIME, Sys_GUID TEXT(32), Sys_DTCreated DATETIME, Sys_DTExported DATETIME, UUID TEXT(36), FechaTimbrado DATETIME, selloCFD LONGTEXT, noCertificadoSAT TEXT(20), selloSAT LONGTEXT, CadenaOriginal LONGTEXT, FK_Constancia_Complemento INTEGER, Cancelado YESNO DEFAULT 0, FechaCancelacion DATETIME);
-- The complement of each retention key: its table (and so its dialog) and whether it is required. The
-- keys with no complement of their own ask for the payments abroad one when the receiver is foreign.
CREATE TABLE ut_crp_tr_Complemento (Sys_PK INTEGER PRIMARY KEY AUTOINCREMENT, CveRetencion TEXT(2), TablaComplemento TEXT(50), Obligatorio YESNO);
INSERT INTO ut_crp_tr_Complemento (CveRetencion, TablaComplemento, Obligatorio) VALUES
  ('01', 'ut_crpc_PagosExtranjeros', 0), ('02', 'ut_crpc_PagosExtranjeros', 0), ('03', 'ut_crpc_PagosExtranjeros', 0),
  ('04', 'ut_crpc_PagosExtranjeros', 0), ('05', 'ut_crpc_PagosExtranjeros', 0), ('06', 'ut_crpc_EnajenacionAcciones', -1),
  ('07', 'ut_crpc_PagosExtranjeros', 0), ('08', 'ut_crpc_PagosExtranjeros', 0), ('09', 'ut_crpc_PagosExtranjeros', 0),
  ('10', 'ut_crpc_PagosExtranjeros', 0), ('11', 'ut_crpc_PagosExtranjeros', 0), ('12', 'ut_crpc_PagosExtranjeros', 0),
  ('13', 'ut_crpc_PagosExtranjeros', 0), ('14', 'ut_crpc_Dividendos', -1), ('15', 'ut_crpc_Dividendos', -1),
  ('16', 'ut_crpc_Intereses', -1), ('17', 'ut_crpc_ArrendFideicom', -1), ('18', 'ut_crpc_PagosExtranjeros', -1),
  ('19', 'ut_crpc_SectorFinanciero', -1), ('20', 'ut_crpc_Premios', -1), ('21', 'ut_crpc_FideicomNoEmp', -1),
  ('22', 'ut_crpc_PlanesRetiro', -1), ('23', 'ut_crpc_InteresesHipotec', -1), ('24', 'ut_crpc_OperConDerivados', -1),
  ('25', 'ut_crpc_PagosExtranjeros', 0);
-- The numbering block of the certificates (Documento 4), sealed with the sample certificate.
INSERT INTO BlockDocumentos (Documento, Serie, FUltimo, uf_CFDI_Info) VALUES (4, 'RET', 0, 1);
