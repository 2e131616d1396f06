<?xml version="1.0" encoding="utf-8"?>
<!-- Shows Config.xml in a browser: one table row per account. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8" />
  <xsl:template match="/CONFIG">
    <html>
      <head><title>MnyBank Config <xsl:value-of select="VERSION" /></title><link rel="stylesheet" type="text/css" href="ofc.css" /></head>
      <body>
        <h1>MnyBank Config <xsl:value-of select="VERSION" /></h1>
        <table>
          <tr><th>ACCTLIB</th><th>BANKID</th><th>BRANCHID</th><th>ACCTID</th><th>MONEY</th><th>ARCHIVE</th><th>XML</th><th>Name2Memo</th><th>Fit2Chk</th><th>COLS</th></tr>
          <xsl:for-each select="ACCOUNTS/ACCOUNT">
            <tr>
              <td><xsl:value-of select="ACCTLIB" /></td>
              <td><xsl:value-of select="BANKID" /></td>
              <td><xsl:value-of select="BRANCHID" /></td>
              <td><xsl:value-of select="ACCTID" /></td>
              <td><xsl:value-of select="MONEY" /></td>
              <td><xsl:value-of select="ARCHIVE" /></td>
              <td><xsl:value-of select="XML" /></td>
              <td><xsl:for-each select="Name2Memo/ROW"><xsl:value-of select="NAME" /> &#8594; <xsl:value-of select="NAMENEW" /> (<xsl:value-of select="MEMO" />, <xsl:value-of select="TRNTYPE" />)<br /></xsl:for-each></td>
              <td><xsl:for-each select="Fit2Chk/FIT"><xsl:value-of select="FITID" /> &#8594; <xsl:value-of select="CHECKNUM" /> (<xsl:value-of select="TRNTYPE" />)<br /></xsl:for-each></td>
              <td><xsl:value-of select="COLS/SEP" /><xsl:for-each select="COLS/COL"> <xsl:value-of select="COLNUM" />=<xsl:value-of select="COLNAME" /></xsl:for-each></td>
            </tr>
          </xsl:for-each>
        </table>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
