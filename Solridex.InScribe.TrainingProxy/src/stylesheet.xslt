<?xml version="1.0" encoding="utf-8"?>
<!-- Turns the structured body of a CDA document into HTML for the training preview: each section
     becomes a bold title followed by its narrative block, with nested sections after it. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:cda="urn:hl7-org:v3" exclude-result-prefixes="cda">
  <xsl:output method="html" omit-xml-declaration="yes" indent="no"/>
  <xsl:template match="/">
    <xsl:apply-templates select="cda:ClinicalDocument/cda:component/cda:structuredBody/cda:component/cda:section"/>
  </xsl:template>
  <xsl:template match="cda:section">
    <div>
      <xsl:if test="cda:title"><p><b><xsl:value-of select="cda:title"/></b></p></xsl:if>
      <xsl:apply-templates select="cda:text"/>
      <xsl:apply-templates select="cda:component/cda:section"/>
    </div>
  </xsl:template>
  <xsl:template match="cda:text"><xsl:apply-templates/></xsl:template>
  <xsl:template match="cda:paragraph"><p><xsl:apply-templates/></p></xsl:template>
  <xsl:template match="cda:content"><span><xsl:apply-templates/></span></xsl:template>
  <xsl:template match="cda:br"><br/></xsl:template>
  <xsl:template match="cda:list[@listType='ordered']"><ol><xsl:apply-templates select="cda:item"/></ol></xsl:template>
  <xsl:template match="cda:list"><ul><xsl:apply-templates select="cda:item"/></ul></xsl:template>
  <xsl:template match="cda:item"><li><xsl:apply-templates/></li></xsl:template>
  <xsl:template match="cda:caption"><b><xsl:apply-templates/></b></xsl:template>
  <xsl:template match="cda:table|cda:thead|cda:tbody|cda:tr|cda:th|cda:td">
    <xsl:element name="{local-name()}"><xsl:apply-templates/></xsl:element>
  </xsl:template>
</xsl:stylesheet>
