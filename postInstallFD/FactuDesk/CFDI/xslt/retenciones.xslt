<?xml version="1.0" encoding="UTF-8"?>
<!-- Cadena original de la constancia de retenciones e información de pagos 1.0:
     ||Version|FolioInt|NumCert|FechaExp|CveRetenc|DescRetenc|Emisor|Receptor|Periodo|Totales|ImpRetenidos|complementos||
     Los complementos dan sus atributos en el orden del documento; el timbre no forma parte de la cadena. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns:retenciones="http://www.sat.gob.mx/esquemas/retencionpago/1"
    xmlns:tfd="http://www.sat.gob.mx/TimbreFiscalDigital">
  <xsl:output method="text" version="1.0" encoding="UTF-8" indent="no"/>

  <xsl:template name="Requerido">
    <xsl:param name="valor"/>|<xsl:value-of select="normalize-space($valor)"/>
  </xsl:template>
  <xsl:template name="Opcional">
    <xsl:param name="valor"/>
    <xsl:if test="$valor">|<xsl:value-of select="normalize-space($valor)"/></xsl:if>
  </xsl:template>

  <xsl:template match="/">|<xsl:apply-templates select="/retenciones:Retenciones"/>||</xsl:template>

  <xsl:template match="retenciones:Retenciones">
    <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@Version"/></xsl:call-template>
    <xsl:call-template name="Opcional"><xsl:with-param name="valor" select="@FolioInt"/></xsl:call-template>
    <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@NumCert"/></xsl:call-template>
    <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@FechaExp"/></xsl:call-template>
    <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@CveRetenc"/></xsl:call-template>
    <xsl:call-template name="Opcional"><xsl:with-param name="valor" select="@DescRetenc"/></xsl:call-template>
    <xsl:for-each select="retenciones:Emisor">
      <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@RFCEmisor"/></xsl:call-template>
      <xsl:call-template name="Opcional"><xsl:with-param name="valor" select="@NomDenRazSocE"/></xsl:call-template>
      <xsl:call-template name="Opcional"><xsl:with-param name="valor" select="@CURPE"/></xsl:call-template>
    </xsl:for-each>
    <xsl:for-each select="retenciones:Receptor">
      <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@Nacionalidad"/></xsl:call-template>
      <xsl:for-each select="retenciones:Nacional">
        <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@RFCRecep"/></xsl:call-template>
        <xsl:call-template name="Opcional"><xsl:with-param name="valor" select="@NomDenRazSocR"/></xsl:call-template>
        <xsl:call-template name="Opcional"><xsl:with-param name="valor" select="@CURPR"/></xsl:call-template>
      </xsl:for-each>
      <xsl:for-each select="retenciones:Extranjero">
        <xsl:call-template name="Opcional"><xsl:with-param name="valor" select="@NumRegIdTrib"/></xsl:call-template>
        <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@NomDenRazSocR"/></xsl:call-template>
      </xsl:for-each>
    </xsl:for-each>
    <xsl:for-each select="retenciones:Periodo">
      <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@MesIni"/></xsl:call-template>
      <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@MesFin"/></xsl:call-template>
      <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@Ejerc"/></xsl:call-template>
    </xsl:for-each>
    <xsl:for-each select="retenciones:Totales">
      <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@montoTotOperacion"/></xsl:call-template>
      <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@montoTotGrav"/></xsl:call-template>
      <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@montoTotExent"/></xsl:call-template>
      <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@montoTotRet"/></xsl:call-template>
      <xsl:for-each select="retenciones:ImpRetenidos">
        <xsl:call-template name="Opcional"><xsl:with-param name="valor" select="@BaseRet"/></xsl:call-template>
        <xsl:call-template name="Opcional"><xsl:with-param name="valor" select="@Impuesto"/></xsl:call-template>
        <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@montoRet"/></xsl:call-template>
        <xsl:call-template name="Requerido"><xsl:with-param name="valor" select="@TipoPagoRet"/></xsl:call-template>
      </xsl:for-each>
    </xsl:for-each>
    <xsl:for-each select="retenciones:Complemento//*[not(ancestor-or-self::tfd:*)]/@*[not(local-name()='schemaLocation')]">
      <xsl:call-template name="Opcional"><xsl:with-param name="valor" select="."/></xsl:call-template>
    </xsl:for-each>
  </xsl:template>
</xsl:stylesheet>
