<?xml version="1.0" encoding="utf-8"?>
<!-- Shows the statements written by OfxProtocole.Serialize2M2005: one table per account. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8" />
  <xsl:template match="/OFX">
    <html>
      <head><title>MnyBank</title><link rel="stylesheet" type="text/css" href="ofc.css" /></head>
      <body>
        <xsl:for-each select="BANKMSGSRSV1/STMTTRNRS/STMTRS">
          <h2><xsl:value-of select="BANKACCTFROM/BANKID" />&#160;<xsl:value-of select="BANKACCTFROM/BRANCHID" />&#160;<xsl:value-of select="BANKACCTFROM/ACCTID" /> (<xsl:value-of select="BANKACCTFROM/ACCTTYPE" />)</h2>
          <xsl:call-template name="statement" />
        </xsl:for-each>
        <xsl:for-each select="CREDITCARDMSGSRSV1/CCSTMTTRNRS/CCSTMTRS">
          <h2><xsl:value-of select="CCACCTFROM/ACCTID" /></h2>
          <xsl:call-template name="statement" />
        </xsl:for-each>
      </body>
    </html>
  </xsl:template>
  <xsl:template name="statement">
    <p><xsl:value-of select="BANKTRANLIST/DTSTART" /> - <xsl:value-of select="BANKTRANLIST/DTEND" />, <xsl:value-of select="LEDGERBAL/BALAMT" />&#160;<xsl:value-of select="CURDEF" /></p>
    <table>
      <tr><th>TRNTYPE</th><th>DTPOSTED</th><th>CHECKNUM</th><th>TRNAMT</th><th>NAME</th><th>MEMO</th></tr>
      <xsl:for-each select="BANKTRANLIST/STMTTRN">
        <tr>
          <td><xsl:value-of select="TRNTYPE" /></td>
          <td><xsl:value-of select="DTPOSTED" /></td>
          <td><xsl:value-of select="CHECKNUM" /></td>
          <td class="amount"><xsl:value-of select="TRNAMT" /></td>
          <td><xsl:value-of select="NAME" /></td>
          <td><xsl:value-of select="MEMO" /></td>
        </tr>
      </xsl:for-each>
    </table>
  </xsl:template>
</xsl:stylesheet>
