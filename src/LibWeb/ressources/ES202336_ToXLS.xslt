<?xml version="1.0" encoding="utf-8"?>
<!-- ETSI ES 202 336 XML view (site.xml, data.xml, ...) to an Excel spreadsheet (XML Spreadsheet 2003): one row per table entry -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns="urn:schemas-microsoft-com:office:spreadsheet" xmlns:ss="urn:schemas-microsoft-com:office:spreadsheet">
  <xsl:output method="xml" encoding="utf-8" indent="yes"/>
  <xsl:template match="/">
    <xsl:processing-instruction name="mso-application">progid="Excel.Sheet"</xsl:processing-instruction>
    <Workbook>
      <Worksheet ss:Name="{name(*)}">
        <Table>
          <Row>
            <xsl:call-template name="cell"><xsl:with-param name="v" select="'Equipment'"/></xsl:call-template>
            <xsl:call-template name="cell"><xsl:with-param name="v" select="'Table'"/></xsl:call-template>
            <xsl:call-template name="cell"><xsl:with-param name="v" select="'Id'"/></xsl:call-template>
            <xsl:call-template name="cell"><xsl:with-param name="v" select="'Name'"/></xsl:call-template>
            <xsl:call-template name="cell"><xsl:with-param name="v" select="'Value'"/></xsl:call-template>
            <xsl:call-template name="cell"><xsl:with-param name="v" select="'Unit'"/></xsl:call-template>
            <xsl:call-template name="cell"><xsl:with-param name="v" select="'Severity'"/></xsl:call-template>
            <xsl:call-template name="cell"><xsl:with-param name="v" select="'Date Time'"/></xsl:call-template>
          </Row>
          <xsl:for-each select="//*[substring(name(..), string-length(name(..)) - 5) = '_table']">
            <Row>
              <xsl:call-template name="cell"><xsl:with-param name="v"><xsl:for-each select="ancestor::*[@id and not(substring(name(), string-length(name()) - 5) = '_table')]">/<xsl:value-of select="name()"/>/<xsl:value-of select="@id"/></xsl:for-each></xsl:with-param></xsl:call-template>
              <xsl:call-template name="cell"><xsl:with-param name="v" select="name(..)"/></xsl:call-template>
              <xsl:call-template name="cell"><xsl:with-param name="v" select="@id"/></xsl:call-template>
              <xsl:call-template name="cell"><xsl:with-param name="v" select="@name"/></xsl:call-template>
              <xsl:call-template name="cell"><xsl:with-param name="v" select="normalize-space(text())"/></xsl:call-template>
              <xsl:call-template name="cell"><xsl:with-param name="v" select="@unit"/></xsl:call-template>
              <xsl:call-template name="cell"><xsl:with-param name="v" select="@severity_type"/></xsl:call-template>
              <xsl:call-template name="cell"><xsl:with-param name="v" select="@datetime"/></xsl:call-template>
            </Row>
          </xsl:for-each>
        </Table>
      </Worksheet>
    </Workbook>
  </xsl:template>
  <xsl:template name="cell">
    <xsl:param name="v"/>
    <Cell><Data ss:Type="String"><xsl:value-of select="$v"/></Data></Cell>
  </xsl:template>
</xsl:stylesheet>
