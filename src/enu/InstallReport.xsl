<?xml version="1.0" encoding="utf-8"?>
<!-- Turns the engine's pre- and post-operation XML reports into the summary pages. Each system gets
     an element whose id is its name followed by its domain: the summary page scrolls to it. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8" indent="yes" />

  <xsl:template match="/InstallReport">
    <html>
      <body>
        <h1><xsl:value-of select="normalize-space(Titles/text())" /></h1>
        <h2>
          <xsl:choose>
            <xsl:when test="@Phase = 'Post'">Result of the operation: </xsl:when>
            <xsl:otherwise>Operation to perform: </xsl:otherwise>
          </xsl:choose>
          <xsl:choose>
            <xsl:when test="@Mode = 1">Install</xsl:when>
            <xsl:when test="@Mode = 2">Modify</xsl:when>
            <xsl:when test="@Mode = 3">Upgrade</xsl:when>
            <xsl:when test="@Mode = 4">Repair</xsl:when>
            <xsl:when test="@Mode = 5">Uninstall</xsl:when>
            <xsl:when test="@Mode = 6">License management</xsl:when>
            <xsl:otherwise>Patch</xsl:otherwise>
          </xsl:choose>
        </h2>
        <xsl:apply-templates select="System" />
      </body>
    </html>
  </xsl:template>

  <xsl:template match="System">
    <div id="{@Name}{@Domain}">
      <h3><xsl:value-of select="@Name" /> (<xsl:value-of select="@Domain" />)</h3>
      <xsl:if test="@Failed">
        <p>
          <xsl:choose>
            <xsl:when test="@Failed = 'true'"><img src="uncheck.gif" alt="Failed" /></xsl:when>
            <xsl:otherwise><img src="check.gif" alt="Succeeded" /></xsl:otherwise>
          </xsl:choose>
          <xsl:text> </xsl:text>
          <xsl:value-of select="@Status" />
        </p>
      </xsl:if>
      <xsl:if test="Solution">
        <p>Solutions:</p>
        <ul><xsl:for-each select="Solution"><li><xsl:value-of select="@ID" /></li></xsl:for-each></ul>
      </xsl:if>
      <xsl:if test="Option">
        <p>Options:</p>
        <ul><xsl:for-each select="Option"><li><xsl:value-of select="@ID" /></li></xsl:for-each></ul>
      </xsl:if>
    </div>
  </xsl:template>
</xsl:stylesheet>
