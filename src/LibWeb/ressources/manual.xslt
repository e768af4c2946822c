<?xml version="1.0" encoding="utf-8"?>
<!-- Online help: shows an XML manual as HTML, each element with its attributes, text and sub-elements -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8"/>
  <xsl:template match="/">
    <html><head><title><xsl:value-of select="name(*)"/></title><link rel="stylesheet" href="style_manual.css" type="text/css"/></head>
      <body><xsl:apply-templates select="*"/></body></html>
  </xsl:template>
  <xsl:template match="*">
    <div class="node">
      <span class="name"><xsl:value-of select="name()"/></span>
      <span class="attributes"><xsl:for-each select="@*"><xsl:text> </xsl:text><xsl:value-of select="name()"/>=<xsl:value-of select="."/></xsl:for-each></span>
      <xsl:if test="normalize-space(text())"><p><xsl:value-of select="normalize-space(text())"/></p></xsl:if>
      <xsl:apply-templates select="*"/>
    </div>
  </xsl:template>
</xsl:stylesheet>
