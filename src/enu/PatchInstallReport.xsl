<?xml version="1.0" encoding="utf-8"?>
<!-- Turns the engine's patch XML into the patch page. <PatchDetails><Error/></PatchDetails> is the
     error page shown when the patches could not be read in time. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8" indent="yes" />

  <xsl:template match="/PatchDetails">
    <html>
      <body>
        <xsl:choose>
          <xsl:when test="Error">
            <h1>Patch details are not available</h1>
            <p>The patches to install could not be read from the selected systems. See the installer log.</p>
          </xsl:when>
          <xsl:otherwise>
            <h1>Patches</h1>
            <xsl:for-each select="System">
              <div id="{@Name}{@Domain}">
                <h3><xsl:value-of select="@Name" /> (<xsl:value-of select="@Domain" />)</h3>
                <xsl:choose>
                  <xsl:when test="Patch">
                    <ul><xsl:for-each select="Patch"><li><xsl:value-of select="." /></li></xsl:for-each></ul>
                  </xsl:when>
                  <xsl:otherwise><p>No patches to install.</p></xsl:otherwise>
                </xsl:choose>
              </div>
            </xsl:for-each>
          </xsl:otherwise>
        </xsl:choose>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
