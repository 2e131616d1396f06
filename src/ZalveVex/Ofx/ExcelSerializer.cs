/*
 * Writes OFX statement data as an Excel XML spreadsheet workbook. WriteExcel writes the workbook
 * header and styles, then walks the Ofx items in order and hands each bank or credit-card message
 * set to its writer. Each statement inside a set becomes one worksheet named after its account,
 * and WriteExcelBtl fills that sheet with a header row plus one row per transaction. All output
 * goes, in document order, to the single TextWriter passed in, and WriteExcel closes it after the
 * closing Workbook tag. The Ofx document must be set, through the constructor or the property,
 * before WriteExcel runs.
 */
namespace ZalveVex.Ofx
{
    using System;
    using System.Xml.Serialization;
    using System.IO;
    using System.Text.RegularExpressions;

    /// <summary>
    /// to create an excel file
    /// </summary>
    public class ExcelSerializer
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
        /// Keeps a reference to the document to write, without checking it; a null document fails
        /// only later, when WriteExcel reads Items.
        /// </summary>
        public ExcelSerializer(OfxProtocole ofx)
        {
            ofxField = ofx;
        }

        /// <summary>
        /// Writes the complete workbook and then closes wstr, so the writer cannot be used again
        /// once this returns.
        /// </summary>
        public void WriteExcel(TextWriter wstr)
        {
            String temp;
            // The mso-application instruction marks the XML as a spreadsheet, and the ss prefix
            // declared here is the one used by every Worksheet, Table, Row and Data attribute
            // written later.
            temp = "<?xml version=\"1.0\"?>\r\n";
            temp = temp + "<?mso-application progid=\"Excel.Sheet\"?>\r\n";
            temp = temp + "<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\"\r\n";
            temp = temp + " xmlns:o=\"urn:schemas-microsoft-com:office:office\"\r\n";
            temp = temp + " xmlns:x=\"urn:schemas-microsoft-com:office:excel\"\r\n";
            temp = temp + " xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\"\r\n";
            temp = temp + " xmlns:html=\"http://www.w3.org/TR/REC-html40\">\r\n";
            temp = temp + " <Styles>\r\n";
            temp = temp + "  <Style ss:ID=\"Default\" ss:Name=\"Normal\">\r\n";
            temp = temp + "   <Alignment ss:Vertical=\"Bottom\"/>\r\n";
            temp = temp + "   <Borders/>\r\n";
            temp = temp + "   <Font/>\r\n";
            temp = temp + "   <Interior/>\r\n";
            temp = temp + "   <NumberFormat/>\r\n";
            temp = temp + "   <Protection/>\r\n";
            temp = temp + "  </Style>\r\n";
            temp = temp + "  <Style ss:ID=\"s21\">\r\n";
            temp = temp + "   <NumberFormat ss:Format=\"#,##0\"/>\r\n";
            temp = temp + "  </Style>\r\n";
            temp = temp + " </Styles>";

            wstr.Write(temp);

            // Items are visited in order, so worksheets follow the order of the message sets. An
            // item that is neither a bank nor a credit-card set writes nothing, such as a signon
            // set. Items itself must not be null.
            for (int j = 0; j < this.Ofx.Items.Length; j++)
            {

                if (this.Ofx.Items[j] is BankResponseMessageSetV1)
                {
                    this.WriteExcelBank(wstr, (BankResponseMessageSetV1)this.Ofx.Items[j]);
                }

                if (this.Ofx.Items[j] is CreditcardResponseMessageSetV1)
                {
                    this.WriteExcelCC(wstr, (CreditcardResponseMessageSetV1)this.Ofx.Items[j]);
                }
            }
            // Closing the writer also flushes it. An exception from an earlier write skips both
            // the closing tag and the Close call.
            temp = "</Workbook>";
            wstr.Write(temp);
            wstr.Close();
        }

        /// <summary>
        /// A null Items array writes no worksheets, because the loop condition checks it before
        /// each index. Each entry is cast to StatementTransactionResponse, so an entry of any other
        /// type throws InvalidCastException.
        /// </summary>
        public void WriteExcelBank(TextWriter wstr, BankResponseMessageSetV1 bank)
        {
            for (int i = 0; bank.Items != null && i < bank.Items.Length; i++)
            {
                this.WriteExcelBankStmt(wstr, (StatementTransactionResponse)bank.Items[i]);
            }
        }

        /// <summary>
        /// The sheet name joins BANKID, BRANCHID and ACCTID with spaces before the non-word
        /// characters are stripped. A null BRANCHID concatenates as empty: "123", null and "678"
        /// give "123  678", and stripping turns that into "123678".
        /// </summary>
        public void WriteExcelBankStmt(TextWriter wstr, StatementTransactionResponse resp)
        {
            String compte = resp.STMTRS.BANKACCTFROM.BANKID + " " + resp.STMTRS.BANKACCTFROM.BRANCHID + " " + resp.STMTRS.BANKACCTFROM.ACCTID;
            // Removes every character that does not match \w, such as spaces and punctuation, so
            // the name is accepted as a sheet name. For example, "123 45 678" becomes "12345678".
            // Replace removes all copies of the matched character at once, and the index steps
            // back so the character that moves into its place is tested too.
            for (int i = 0; i < compte.Length; i++)
            {
                if (!Regex.IsMatch(compte.Substring(i, 1), @"\w"))
                {
                    compte = compte.Replace(compte.Substring(i, 1), "");
                    i--;
                }
            }

            string temp = " <Worksheet ss:Name=\"" + compte + "\">\r\n";
            // ExpandedRowCount is the transaction count plus one for the header row, so 5
            // transactions give 6. ExpandedColumnCount 12 matches the twelve cells that every row
            // receives. STMTTRN must not be null, because its Length is read here.
            temp += "   <Table ss:ExpandedColumnCount=\"12\" ss:ExpandedRowCount=\"" + (resp.STMTRS.BANKTRANLIST.STMTTRN.Length + 1) + "\" x:FullColumns=\"1\"\r\n";
            temp += "    x:FullRows=\"1\" ss:DefaultColumnWidth=\"60\">\r\n";
            wstr.Write(temp);
            // The rows have to sit between the Table open tag written above and the close tag
            // written below.
            this.WriteExcelBtl(wstr, resp.STMTRS.BANKTRANLIST);
            temp = "  </Table>\r\n";
            temp += " </Worksheet>\r\n";
            wstr.Write(temp);
        }

        /// <summary>
        /// Same pattern as WriteExcelBank: a null Items array writes nothing, and every entry must
        /// be a CreditCardStatementTransactionResponse.
        /// </summary>
        public void WriteExcelCC(TextWriter wstr, CreditcardResponseMessageSetV1 cc)
        {
            for (int i = 0; cc.Items != null && i < cc.Items.Length; i++)
            {
                this.WriteExcelCCStmt(wstr, (CreditCardStatementTransactionResponse)cc.Items[i]);
            }
        }

        public void WriteExcelCCStmt(TextWriter wstr, CreditCardStatementTransactionResponse resp)
        {
            // The credit-card sheet name is the ACCTID without the characters that \w does not match.
            String compte = Regex.Replace(resp.CCSTMTRS.CCACCTFROM.ACCTID, @"\W", "");
            string temp = " <Worksheet ss:Name=\"" + compte + "\">\r\n";
            temp += "   <Table ss:ExpandedColumnCount=\"12\" ss:ExpandedRowCount=\"" + (resp.CCSTMTRS.BANKTRANLIST.STMTTRN.Length + 1) + "\" x:FullColumns=\"1\"\r\n";
            temp += "    x:FullRows=\"1\" ss:DefaultColumnWidth=\"60\">\r\n";
            wstr.Write(temp);
            this.WriteExcelBtl(wstr, resp.CCSTMTRS.BANKTRANLIST);
            temp = "  </Table>\r\n";
            temp += " </Worksheet>\r\n";
            wstr.Write(temp);
        }

        /// <summary>
        /// Builds the whole table in one string and writes it once at the end, so nothing from this
        /// list reaches wstr if a field access throws partway through.
        /// </summary>
        public void WriteExcelBtl(TextWriter wstr, BankTransactionList btl)
        {
            // write header
            String text = "   <Row>\r\n";
            // The header cells name the twelve fields in the same order as the data cells below.
            // Changing one order without the other puts values under the wrong column.
            text = text + "    <Cell><Data ss:Type=\"String\">TRNTYPE</Data></Cell>\r\n";
            text = text + "    <Cell><Data ss:Type=\"String\">DTPOSTED</Data></Cell>\r\n";
            text = text + "    <Cell><Data ss:Type=\"String\">CHECKNUM</Data></Cell>\r\n";
            text = text + "    <Cell><Data ss:Type=\"String\">TRNAMT</Data></Cell>\r\n";
            text = text + "    <Cell><Data ss:Type=\"String\">FITID</Data></Cell>\r\n";
            text = text + "    <Cell><Data ss:Type=\"String\">NAME_PAYEE</Data></Cell>\r\n";
            text = text + "    <Cell><Data ss:Type=\"String\">MEMO</Data></Cell>\r\n";
            text = text + "    <Cell><Data ss:Type=\"String\">DTUSER</Data></Cell>\r\n";
            text = text + "    <Cell><Data ss:Type=\"String\">DTAVAIL</Data></Cell>\r\n";
            text = text + "    <Cell><Data ss:Type=\"String\">REFNUM</Data></Cell>\r\n";
            text = text + "    <Cell><Data ss:Type=\"String\">SIC</Data></Cell>\r\n";
            text = text + "    <Cell><Data ss:Type=\"String\">PAYEEID</Data></Cell>\r\n";
            text = text + "   </Row>";
            // Every field that can be null gets an empty String cell instead of being skipped, so
            // each row keeps exactly twelve cells aligned with the header. TRNTYPE, DTPOSTED and
            // TRNAMT are written without a null check.
            for (int i = 0; i < btl.STMTTRN.Length; i++)
            {
                text = text + "   <Row>\r\n";
                text = text + "    <Cell><Data ss:Type=\"String\">" + btl.STMTTRN[i].TRNTYPE + "</Data></Cell>\r\n";
                // DTPOSTED and TRNAMT are typed as Number, while DTUSER and DTAVAIL further on are
                // typed as String.
                text = text + "    <Cell><Data ss:Type=\"Number\">" + btl.STMTTRN[i].DTPOSTED + "</Data></Cell>\r\n";
                if (btl.STMTTRN[i].CHECKNUM != null)
                {
                    text = text + "    <Cell><Data ss:Type=\"String\">" + btl.STMTTRN[i].CHECKNUM + "</Data></Cell>\r\n";
                }
                else
                {
                    text = text + "    <Cell><Data ss:Type=\"String\"></Data></Cell>\r\n";
                }
                text = text + "    <Cell><Data ss:Type=\"Number\">" + btl.STMTTRN[i].TRNAMT + "</Data></Cell>\r\n";

                if (btl.STMTTRN[i].FITID != null)
                {
                    text = text + "    <Cell><Data ss:Type=\"String\">" + btl.STMTTRN[i].FITID + "</Data></Cell>\r\n";
                }
                else
                {
                    text = text + "    <Cell><Data ss:Type=\"String\"></Data></Cell>\r\n";
                }
                if (btl.STMTTRN[i].NAME_PAYEE != null)
                {
                    // SecurityElement.Escape replaces <, >, &, double quotes and apostrophes with
                    // XML entities, so a payee "A&B" is written as A&amp;B and the workbook stays
                    // well-formed XML. MEMO is treated the same way below.
                    text = text + "    <Cell><Data ss:Type=\"String\">" + System.Security.SecurityElement.Escape(btl.STMTTRN[i].NAME_PAYEE.ToString()) + "</Data></Cell>\r\n";
                }
                else
                {
                    text = text + "    <Cell><Data ss:Type=\"String\"></Data></Cell>\r\n";
                }
                if (btl.STMTTRN[i].MEMO != null)
                {
                    text = text + "    <Cell><Data ss:Type=\"String\">" + System.Security.SecurityElement.Escape(btl.STMTTRN[i].MEMO) + "</Data></Cell>\r\n";
                }
                else
                {
                    text = text + "    <Cell><Data ss:Type=\"String\"></Data></Cell>\r\n";
                }
                if (btl.STMTTRN[i].DTUSER != null)
                {
                    text = text + "    <Cell><Data ss:Type=\"String\">" + btl.STMTTRN[i].DTUSER + "</Data></Cell>\r\n";
                }
                else
                {
                    text = text + "    <Cell><Data ss:Type=\"String\"></Data></Cell>\r\n";
                }
                if (btl.STMTTRN[i].DTAVAIL != null)
                {
                    text = text + "    <Cell><Data ss:Type=\"String\">" + btl.STMTTRN[i].DTAVAIL + "</Data></Cell>\r\n";
                }
                else
                {
                    text = text + "    <Cell><Data ss:Type=\"String\"></Data></Cell>\r\n";
                }
                if (btl.STMTTRN[i].REFNUM != null)
                {
                    text = text + "    <Cell><Data ss:Type=\"String\">" + btl.STMTTRN[i].REFNUM + "</Data></Cell>\r\n";
                }
                else
                {
                    text = text + "    <Cell><Data ss:Type=\"String\"></Data></Cell>\r\n";
                }
                if (btl.STMTTRN[i].SIC != null)
                {
                    text = text + "    <Cell><Data ss:Type=\"String\">" + btl.STMTTRN[i].SIC + "</Data></Cell>\r\n";
                }
                else
                {
                    text = text + "    <Cell><Data ss:Type=\"String\"></Data></Cell>\r\n";
                }
                if (btl.STMTTRN[i].PAYEEID != null)
                {
                    text = text + "    <Cell><Data ss:Type=\"String\">" + btl.STMTTRN[i].PAYEEID + "</Data></Cell>\r\n";
                }
                else
                {
                    text = text + "    <Cell><Data ss:Type=\"String\"></Data></Cell>\r\n";
                }
                text = text + "   </Row>";
            }
            wstr.Write(text);
        }

        /// <summary>
        /// Builds one row of String cells in array order and returns it without writing anything.
        /// An empty array gives a Row with no cells, and the cell text is inserted exactly as
        /// given.
        /// </summary>
        public String ToXmlRowString(String[] cells)
        {
            String text = "   <Row>\r\n";
            foreach (String cell in cells)
            {
                text = text + "    <Cell><Data ss:Type=\"String\">" + cell + "</Data></Cell>\r\n";
            }
            text = text + "   </Row>";
            return text;
        }

    }
}
