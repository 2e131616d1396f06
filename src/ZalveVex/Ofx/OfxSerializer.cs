/*
 * Writes OFX data as an OFX version 1 SGML file: a plain-text header block, then an OFX element
 * holding the signon response followed by the bank and credit-card message sets. WriteOfxV1 first
 * scans the items for a signon set, so the SONRS block lands right after the root tag whatever its
 * position in Items. It then walks the items again and hands each bank or credit-card set to its
 * writer. Each statement writer emits the transaction response, the account, the BANKTRANLIST
 * built by WriteOfxV1Btl, and the optional balances, with leaf tags left unclosed. The document
 * must be set first, and WriteOfxV1 closes the writer.
 */
namespace ZalveVex.Ofx
{
    using System;
    using System.Xml.Serialization;
    using System.IO;

    /// <summary>
    /// to write an OFX v1 (SGML) file
    /// </summary>
    public class OfxSerializer
    {
        /// <remarks/>
        private OfxProtocole ofxField;

        /// <remarks/>
        public OfxProtocole Ofx
        {
            get
            {
                return this.ofxField;
            }
            set
            {
                this.ofxField = value;
            }
        }

        /// <summary>
        /// This is a plain method, not a constructor. It or the Ofx setter must run before
        /// WriteOfxV1, because Ofx.Items is read immediately.
        /// </summary>
        public void OfxSerialiser(OfxProtocole ofx)
        {
            ofxField = ofx;
        }

        public void WriteOfxV1(TextWriter wstr)
        {
            SignonResponseMessageSetV1 srmsv1 = null;
            // If several signon sets are present, the last one found is the one written. If there
            // is none, the SIGNONMSGSRSV1 block is left out.
            for (int i = 0; i < this.Ofx.Items.Length; i++)
            {
                if (this.Ofx.Items[i] is SignonResponseMessageSetV1)
                {
                    srmsv1 = (SignonResponseMessageSetV1)this.Ofx.Items[i];
                }
            }
            String temp;
            // The header lines are key:value pairs ending in CRLF and do not depend on the
            // document's data.
            temp = "Content-Type: application/x-ofx\r\n";
            temp = temp + "OFXHEADER:100\r\n";
            temp = temp + "DATA:OFXSGML\r\n";
            temp = temp + "VERSION:102\r\n";
            temp = temp + "SECURITY:NONE\r\n";
            temp = temp + "ENCODING:USASCII\r\n";
            temp = temp + "CHARSET:1252\r\n";
            temp = temp + "COMPRESSION:NONE\r\n";
            temp = temp + "OLDFILEUID:NONE\r\n";
            temp = temp + "NEWFILEUID:NONE\r\n";
            // The header has to be fully written, and ended by a blank line, before the root
            // element opens.
            temp = temp + "\r\n<OFX>\r\n";
            wstr.Write(temp);
            if (srmsv1 != null)
            {
                // STATUS is always code 0 with severity INFO, and LANGUAGE is always FRA. Only
                // DTSERVER, DTPROFUP and DTACCTUP come from the signon response, whose SONRS must
                // not be null.
                temp = "  <SIGNONMSGSRSV1>\r\n";
                temp = temp + "    <SONRS>\r\n";
                temp = temp + "      <STATUS>\r\n";
                temp = temp + "        <CODE>0\r\n";
                temp = temp + "        <SEVERITY>INFO\r\n";
                temp = temp + "      </STATUS>\r\n";
                temp = temp + "      <DTSERVER>" + srmsv1.SONRS.DTSERVER + "\r\n";
                temp = temp + "      <LANGUAGE>FRA\r\n";
                temp = temp + "      <DTPROFUP>" + srmsv1.SONRS.DTPROFUP + "\r\n";
                temp = temp + "      <DTACCTUP>" + srmsv1.SONRS.DTACCTUP + "\r\n";
                temp = temp + "    </SONRS>\r\n";
                temp = temp + "  </SIGNONMSGSRSV1>\r\n";
                wstr.Write(temp);
            }

            // On this second pass, bank and credit-card sets are written in their original order,
            // after the signon block. Any other item type writes nothing here, including the
            // signon set itself.
            for (int j = 0; j < this.Ofx.Items.Length; j++)
            {

                if (this.Ofx.Items[j] is BankResponseMessageSetV1)
                {
                    this.WriteOfxV1Bank(wstr, (BankResponseMessageSetV1)this.Ofx.Items[j]);
                }

                if (this.Ofx.Items[j] is CreditcardResponseMessageSetV1)
                {
                    this.WriteOfxV1CC(wstr, (CreditcardResponseMessageSetV1)this.Ofx.Items[j]);
                }
            }
            // Closing the writer flushes it after the root end tag, so wstr cannot be used once
            // this returns.
            temp = "</OFX>";
            wstr.Write(temp);
            wstr.Close();
        }

        public void WriteOfxV1Bank(TextWriter wstr, BankResponseMessageSetV1 bank)
        {
            // The wrapper tags are written even when Items is null, so an empty set still appears
            // as an opening and closing pair.
            wstr.Write("  <BANKMSGSRSV1>\r\n");

            for (int i = 0; bank.Items != null && i < bank.Items.Length; i++)
            {
                WriteOfxV1BankStmt(wstr, (StatementTransactionResponse)bank.Items[i]);
            }

            wstr.Write("  </BANKMSGSRSV1>\r\n");
        }

        public void WriteOfxV1BankStmt(TextWriter wstr, StatementTransactionResponse resp)
        {
            wstr.Write("    <STMTTRNRS>\r\n");
            // TRNUID and the STATUS CODE and SEVERITY are copied from the response itself, unlike
            // the fixed values in the signon block.
            wstr.Write("      <TRNUID>" + resp.TRNUID + "\r\n");
            wstr.Write("      <STATUS>\r\n");
            wstr.Write("        <CODE>" + resp.STATUS.CODE + "\r\n");
            wstr.Write("        <SEVERITY>" + resp.STATUS.SEVERITY + "\r\n");
            wstr.Write("      </STATUS>\r\n");
            wstr.Write("      <STMTRS>\r\n");
            wstr.Write("        <CURDEF>" + resp.STMTRS.CURDEF + "\r\n");
            wstr.Write("        <BANKACCTFROM>\r\n");
            wstr.Write("          <BANKID>" + resp.STMTRS.BANKACCTFROM.BANKID + "\r\n");
            // BRANCHID is written even when it is null. C# concatenation turns null into an empty
            // string, which leaves a bare BRANCHID tag.
            wstr.Write("          <BRANCHID>" + resp.STMTRS.BANKACCTFROM.BRANCHID + "\r\n");
            wstr.Write("          <ACCTID>" + resp.STMTRS.BANKACCTFROM.ACCTID + "\r\n");
            // ACCTTYPE is written through the enum's ToString, so the member name appears, for
            // example CHECKING rather than a number. TRNTYPE is written the same way in
            // WriteOfxV1Btl.
            wstr.Write("          <ACCTTYPE>" + resp.STMTRS.BANKACCTFROM.ACCTTYPE + "\r\n");
            wstr.Write("        </BANKACCTFROM>\r\n");
            // Inside STMTRS the transaction list comes before the balances. LEDGERBAL and AVAILBAL
            // are written only when present.
            this.WriteOfxV1Btl(wstr, resp.STMTRS.BANKTRANLIST);
            if (resp.STMTRS.LEDGERBAL != null)
            {
                wstr.Write("        <LEDGERBAL>\r\n");
                wstr.Write("          <BALAMT>" + resp.STMTRS.LEDGERBAL.BALAMT + "\r\n");
                wstr.Write("          <DTASOF>" + resp.STMTRS.LEDGERBAL.DTASOF + "\r\n");
                wstr.Write("        </LEDGERBAL>\r\n");
            }
            if (resp.STMTRS.AVAILBAL != null)
            {
                wstr.Write("        <AVAILBAL>\r\n");
                wstr.Write("          <BALAMT>" + resp.STMTRS.AVAILBAL.BALAMT + "\r\n");
                wstr.Write("          <DTASOF>" + resp.STMTRS.AVAILBAL.DTASOF + "\r\n");
                wstr.Write("        </AVAILBAL>\r\n");
            }
            wstr.Write("      </STMTRS>\r\n");
            wstr.Write("    </STMTTRNRS>\r\n");
        }

        public void WriteOfxV1CC(TextWriter wstr, CreditcardResponseMessageSetV1 cc)
        {
            wstr.Write("  <CREDITCARDMSGSRSV1>\r\n");

            // A null Items array writes only the wrapper tags. Each entry must be a
            // CreditCardStatementTransactionResponse, or the cast throws.
            for (int i = 0; cc.Items != null && i < cc.Items.Length; i++)
            {
                this.WriteOfxV1CCStmt(wstr, (CreditCardStatementTransactionResponse)cc.Items[i]);
            }

            wstr.Write("  </CREDITCARDMSGSRSV1>\r\n");
        }

        public void WriteOfxV1CCStmt(TextWriter wstr, CreditCardStatementTransactionResponse resp)
        {
            wstr.Write("    <CCSTMTTRNRS>\r\n");
            wstr.Write("      <TRNUID>" + resp.TRNUID + "\r\n");
            wstr.Write("      <STATUS>\r\n");
            wstr.Write("        <CODE>" + resp.STATUS.CODE + "\r\n");
            wstr.Write("        <SEVERITY>" + resp.STATUS.SEVERITY + "\r\n");
            wstr.Write("      </STATUS>\r\n");
            wstr.Write("      <CCSTMTRS>\r\n");
            wstr.Write("        <CURDEF>" + resp.CCSTMTRS.CURDEF + "\r\n");
            wstr.Write("        <CCACCTFROM>\r\n");
            wstr.Write("          <ACCTID>" + resp.CCSTMTRS.CCACCTFROM.ACCTID + "\r\n");
            // ACCTKEY is optional and written only when set. The card account carries no bank or
            // branch ID.
            if (resp.CCSTMTRS.CCACCTFROM.ACCTKEY != null)
            {
                wstr.Write("          <ACCTKEY>" + resp.CCSTMTRS.CCACCTFROM.ACCTKEY + "\r\n");
            }
            wstr.Write("        </CCACCTFROM>\r\n");
            // Same layout as the bank statement: the transaction list first, then the optional
            // ledger and available balances.
            this.WriteOfxV1Btl(wstr, resp.CCSTMTRS.BANKTRANLIST);
            if (resp.CCSTMTRS.LEDGERBAL != null)
            {
                wstr.Write("        <LEDGERBAL>\r\n");
                wstr.Write("          <BALAMT>" + resp.CCSTMTRS.LEDGERBAL.BALAMT + "\r\n");
                wstr.Write("          <DTASOF>" + resp.CCSTMTRS.LEDGERBAL.DTASOF + "\r\n");
                wstr.Write("        </LEDGERBAL>\r\n");
            }
            if (resp.CCSTMTRS.AVAILBAL != null)
            {
                wstr.Write("        <AVAILBAL>\r\n");
                wstr.Write("          <BALAMT>" + resp.CCSTMTRS.AVAILBAL.BALAMT + "\r\n");
                wstr.Write("          <DTASOF>" + resp.CCSTMTRS.AVAILBAL.DTASOF + "\r\n");
                wstr.Write("        </AVAILBAL>\r\n");
            }
            wstr.Write("      </CCSTMTRS>\r\n");
            wstr.Write("    </CCSTMTTRNRS>\r\n");
        }

        /// <summary>
        /// Writes DTSTART and DTEND, then each transaction. TRNTYPE, DTPOSTED and TRNAMT are always
        /// written, and the other fields only when non-null, in a fixed order: DTUSER, DTAVAIL,
        /// FITID, CHECKNUM, REFNUM, SIC, PAYEEID, NAME, MEMO. STMTTRN must not be null.
        /// </summary>
        public void WriteOfxV1Btl(TextWriter wstr, BankTransactionList btl)
        {
            wstr.Write("        <BANKTRANLIST>\r\n");
            wstr.Write("          <DTSTART>" + btl.DTSTART + "\r\n");
            wstr.Write("          <DTEND>" + btl.DTEND + "\r\n");

            for (int i = 0; i < btl.STMTTRN.Length; i++)
            {
                wstr.Write("          <STMTTRN>\r\n");
                wstr.Write("            <TRNTYPE>" + btl.STMTTRN[i].TRNTYPE + "\r\n");
                wstr.Write("            <DTPOSTED>" + btl.STMTTRN[i].DTPOSTED + "\r\n");
                if (btl.STMTTRN[i].DTUSER != null)
                {
                    wstr.Write("            <DTUSER>" + btl.STMTTRN[i].DTUSER + "\r\n");
                }
                if (btl.STMTTRN[i].DTAVAIL != null)
                {
                    wstr.Write("            <DTAVAIL>" + btl.STMTTRN[i].DTAVAIL + "\r\n");
                }
                wstr.Write("            <TRNAMT>" + btl.STMTTRN[i].TRNAMT + "\r\n");
                if (btl.STMTTRN[i].FITID != null)
                {
                    wstr.Write("            <FITID>" + btl.STMTTRN[i].FITID + "\r\n");
                }
                if (btl.STMTTRN[i].CHECKNUM != null)
                {
                    wstr.Write("            <CHECKNUM>" + btl.STMTTRN[i].CHECKNUM + "\r\n");
                }
                if (btl.STMTTRN[i].REFNUM != null)
                {
                    wstr.Write("            <REFNUM>" + btl.STMTTRN[i].REFNUM + "\r\n");
                }
                if (btl.STMTTRN[i].SIC != null)
                {
                    wstr.Write("            <SIC>" + btl.STMTTRN[i].SIC + "\r\n");
                }
                if (btl.STMTTRN[i].PAYEEID != null)
                {
                    wstr.Write("            <PAYEEID>" + btl.STMTTRN[i].PAYEEID + "\r\n");
                }
                if (btl.STMTTRN[i].NAME_PAYEE != null)
                {
                    // NAME_PAYEE is written under the NAME tag.
                    wstr.Write("            <NAME>" + btl.STMTTRN[i].NAME_PAYEE + "\r\n");
                }
                if (btl.STMTTRN[i].MEMO != null)
                {
                    wstr.Write("            <MEMO>" + btl.STMTTRN[i].MEMO + "\r\n");
                }
                wstr.Write("          </STMTTRN>\r\n");
            }
            wstr.Write("        </BANKTRANLIST>\r\n");
        }



    }
}
