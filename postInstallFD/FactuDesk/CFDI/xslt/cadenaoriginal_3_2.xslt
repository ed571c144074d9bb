<?xml version="1.0" encoding="UTF-8"?>
<!-- Cadena original de un CFDI 3.2 con los complementos implocal 1.0 y notariospublicos 1.0:
     los valores en el orden del SAT, cada uno precedido de "|", entre "||" al inicio y al final.
     Un atributo requerido siempre aporta su "|"; uno opcional sólo si está en el documento. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns:cfdi="http://www.sat.gob.mx/cfd/3"
    xmlns:implocal="http://www.sat.gob.mx/implocal"
    xmlns:notariospublicos="http://www.sat.gob.mx/notariospublicos">
  <xsl:output method="text" version="1.0" encoding="UTF-8" indent="no"/>

  <xsl:template name="Requerido">
    <xsl:param name="valor"/>|<xsl:value-of select="normalize-space($valor)"/>
  </xsl:template>
  <xsl:template name="Opcional">
    <xsl:param name="valor"/>
    <xsl:if test="$valor">|<xsl:value-of select="normalize-space($valor)"/></xsl:if>
  </xsl:template>

  <xsl:template match="/">|<xsl:apply-templates select="/cfdi:Comprobante"/>||</xsl:template>

  <xsl:template match="cfdi:Comprobante">
    <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@version"/></xsl:call-template>
    <xsl:call-template name="Opcional"><xsl:with-param name="valor" select="@serie"/></xsl:call-template>
    <xsl:call-template name="Opcional"><xsl:with-param name="valor" select="@folio"/></xsl:call-template>
    <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@fecha"/></xsl:call-template>
    <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@formaDePago"/></xsl:call-template>
    <xsl:call-template name="Opcional"><xsl:with-param name="valor" select="@condicionesDePago"/></xsl:call-template>
    <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@subTotal"/></xsl:call-template>
    <xsl:call-template name="Opcional"><xsl:with-param name="valor" select="@descuento"/></xsl:call-template>
    <xsl:call-template name="Opcional"><xsl:with-param name="valor" select="@TipoCambio"/></xsl:call-template>
    <xsl:call-template name="Opcional"><xsl:with-param name="valor" select="@Moneda"/></xsl:call-template>
    <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@total"/></xsl:call-template>
    <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@tipoDeComprobante"/></xsl:call-template>
    <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@metodoDePago"/></xsl:call-template>
    <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@LugarExpedicion"/></xsl:call-template>
    <xsl:call-template name="Opcional"><xsl:with-param name="valor" select="@NumCtaPago"/></xsl:call-template>
    <xsl:apply-templates select="cfdi:Emisor"/>
    <xsl:apply-templates select="cfdi:Receptor"/>
    <xsl:for-each select="cfdi:Conceptos/cfdi:Concepto"><xsl:apply-templates select="."/></xsl:for-each>
    <xsl:apply-templates select="cfdi:Impuestos"/>
    <xsl:for-each select="cfdi:Complemento/*"><xsl:apply-templates select="."/></xsl:for-each>
  </xsl:template>

  <xsl:template match="cfdi:Emisor">
    <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@rfc"/></xsl:call-template>
    <xsl:call-template name="Opcional"><xsl:with-param name="valor" select="@nombre"/></xsl:call-template>
    <xsl:apply-templates select="cfdi:DomicilioFiscal"/>
    <xsl:apply-templates select="cfdi:ExpedidoEn"/>
    <xsl:for-each select="cfdi:RegimenFiscal">
      <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@Regimen"/></xsl:call-template>
    </xsl:for-each>
  </xsl:template>

  <xsl:template match="cfdi:Receptor">
    <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@rfc"/></xsl:call-template>
    <xsl:call-template name="Opcional"><xsl:with-param name="valor" select="@nombre"/></xsl:call-template>
    <xsl:apply-templates select="cfdi:Domicilio"/>
  </xsl:template>

  <!-- DomicilioFiscal, ExpedidoEn y Domicilio del receptor: mismos atributos y orden. -->
  <xsl:template match="cfdi:DomicilioFiscal|cfdi:ExpedidoEn|cfdi:Domicilio">
    <xsl:call-template name="Opcional"><xsl:with-param name="valor" select="@calle"/></xsl:call-template>
    <xsl:call-template name="Opcional"><xsl:with-param name="valor" select="@noExterior"/></xsl:call-template>
    <xsl:call-template name="Opcional"><xsl:with-param name="valor" select="@noInterior"/></xsl:call-template>
    <xsl:call-template name="Opcional"><xsl:with-param name="valor" select="@colonia"/></xsl:call-template>
    <xsl:call-template name="Opcional"><xsl:with-param name="valor" select="@localidad"/></xsl:call-template>
    <xsl:call-template name="Opcional"><xsl:with-param name="valor" select="@referencia"/></xsl:call-template>
    <xsl:call-template name="Opcional"><xsl:with-param name="valor" select="@municipio"/></xsl:call-template>
    <xsl:call-template name="Opcional"><xsl:with-param name="valor" select="@estado"/></xsl:call-template>
    <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@pais"/></xsl:call-template>
    <xsl:call-template name="Opcional"><xsl:with-param name="valor" select="@codigoPostal"/></xsl:call-template>
  </xsl:template>

  <xsl:template match="cfdi:Concepto">
    <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@cantidad"/></xsl:call-template>
    <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@unidad"/></xsl:call-template>
    <xsl:call-template name="Opcional"><xsl:with-param name="valor" select="@noIdentificacion"/></xsl:call-template>
    <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@descripcion"/></xsl:call-template>
    <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@valorUnitario"/></xsl:call-template>
    <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@importe"/></xsl:call-template>
    <xsl:for-each select="cfdi:CuentaPredial">
      <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@numero"/></xsl:call-template>
    </xsl:for-each>
  </xsl:template>

  <xsl:template match="cfdi:Impuestos">
    <xsl:for-each select="cfdi:Retenciones/cfdi:Retencion">
      <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@impuesto"/></xsl:call-template>
      <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@importe"/></xsl:call-template>
    </xsl:for-each>
    <xsl:call-template name="Opcional"><xsl:with-param name="valor" select="@totalImpuestosRetenidos"/></xsl:call-template>
    <xsl:for-each select="cfdi:Traslados/cfdi:Traslado">
      <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@impuesto"/></xsl:call-template>
      <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@tasa"/></xsl:call-template>
      <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@importe"/></xsl:call-template>
    </xsl:for-each>
    <xsl:call-template name="Opcional"><xsl:with-param name="valor" select="@totalImpuestosTrasladados"/></xsl:call-template>
  </xsl:template>

  <!-- Complementos que no entran en la cadena original del comprobante (p. ej. el timbre). -->
  <xsl:template match="*"/>

  <!-- Complemento de impuestos locales 1.0 -->
  <xsl:template match="implocal:ImpuestosLocales">
    <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@version"/></xsl:call-template>
    <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@TotaldeRetenciones"/></xsl:call-template>
    <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@TotaldeTraslados"/></xsl:call-template>
    <xsl:for-each select="implocal:RetencionesLocales">
      <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@ImpLocRetenido"/></xsl:call-template>
      <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@TasadeRetencion"/></xsl:call-template>
      <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@Importe"/></xsl:call-template>
    </xsl:for-each>
    <xsl:for-each select="implocal:TrasladosLocales">
      <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@ImpLocTrasladado"/></xsl:call-template>
      <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@TasadeTraslado"/></xsl:call-template>
      <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@Importe"/></xsl:call-template>
    </xsl:for-each>
  </xsl:template>

  <!-- Complemento de notarios públicos 1.0: los nodos en el orden del documento. -->
  <xsl:template match="notariospublicos:NotariosPublicos">
    <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@Version"/></xsl:call-template>
    <xsl:apply-templates select="notariospublicos:*"/>
  </xsl:template>
  <xsl:template match="notariospublicos:DescInmuebles|notariospublicos:DatosEnajenantesCopSC|notariospublicos:DatosAdquirientesCopSC">
    <xsl:apply-templates select="notariospublicos:*"/>
  </xsl:template>
  <xsl:template match="notariospublicos:DescInmueble">
    <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@TipoInmueble"/></xsl:call-template>
    <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@Calle"/></xsl:call-template>
    <xsl:call-template name="Opcional"><xsl:with-param name="valor" select="@NoExterior"/></xsl:call-template>
    <xsl:call-template name="Opcional"><xsl:with-param name="valor" select="@NoInterior"/></xsl:call-template>
    <xsl:call-template name="Opcional"><xsl:with-param name="valor" select="@Colonia"/></xsl:call-template>
    <xsl:call-template name="Opcional"><xsl:with-param name="valor" select="@Localidad"/></xsl:call-template>
    <xsl:call-template name="Opcional"><xsl:with-param name="valor" select="@Referencia"/></xsl:call-template>
    <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@Municipio"/></xsl:call-template>
    <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@Estado"/></xsl:call-template>
    <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@Pais"/></xsl:call-template>
    <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@CodigoPostal"/></xsl:call-template>
  </xsl:template>
  <xsl:template match="notariospublicos:DatosOperacion">
    <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@NumInstrumentoNotarial"/></xsl:call-template>
    <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@FechaInstNotarial"/></xsl:call-template>
    <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@MontoOperacion"/></xsl:call-template>
    <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@Subtotal"/></xsl:call-template>
    <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@IVA"/></xsl:call-template>
  </xsl:template>
  <xsl:template match="notariospublicos:DatosNotario">
    <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@CURP"/></xsl:call-template>
    <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@NumNotaria"/></xsl:call-template>
    <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@EntidadFederativa"/></xsl:call-template>
    <xsl:call-template name="Opcional"><xsl:with-param name="valor" select="@Adscripcion"/></xsl:call-template>
  </xsl:template>
  <xsl:template match="notariospublicos:DatosEnajenante|notariospublicos:DatosAdquiriente">
    <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@CoproSocConyugalE"/></xsl:call-template>
    <xsl:apply-templates select="notariospublicos:*"/>
  </xsl:template>
  <xsl:template match="notariospublicos:DatosUnEnajenante|notariospublicos:DatosEnajenanteCopSC|notariospublicos:DatosUnAdquiriente|notariospublicos:DatosAdquirienteCopSC">
    <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@Nombre"/></xsl:call-template>
    <xsl:call-template name="Opcional"><xsl:with-param name="valor" select="@ApellidoPaterno"/></xsl:call-template>
    <xsl:call-template name="Opcional"><xsl:with-param name="valor" select="@ApellidoMaterno"/></xsl:call-template>
    <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@RFC"/></xsl:call-template>
    <xsl:call-template name="Opcional"><xsl:with-param name="valor" select="@CURP"/></xsl:call-template>
    <xsl:call-template name="Opcional"><xsl:with-param name="valor" select="@Porcentaje"/></xsl:call-template>
  </xsl:template>
</xsl:stylesheet>
