/*
 * Writes OFX statement data in the OFC layout, where each leaf tag carries its value on the same
 * line and has no closing tag. WriteOfc writes the OFC header, walks the Ofx items in order, and
 * sends each bank or credit-card message set to its statement writer. Each statement becomes an
 * ACCTSTMT block holding the account description, followed by a STMTRS list built by WriteOfcBtl.
 * Account and transaction types are written as numeric codes chosen by switch statements. The
 * document must be set through Ofx or OfcSerialiser first, and WriteOfc closes the writer when it
 * is done.
 */
namespace ZalveVex.Ofx
{
    using System;
    using System.Xml.Serialization;
    using System.IO;

    /// <summary>
    /// to write an OFC file
    /// </summary>
    public class OfcSerializer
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
        /// This is an ordinary method, not a constructor, and the class has only the default
        /// constructor. This method or the Ofx setter must run before WriteOfc, otherwise reading
        /// Items throws NullReferenceException.
        /// </summary>
        public void OfcSerialiser(OfxProtocole ofx)
        {
            ofxField = ofx;
        }

        /// <summary>
        /// Writes the whole document and then closes wstr. The DTD and CPAGE header lines are fixed
        /// and come before any account.
        /// </summary>
        public void WriteOfc(TextWriter wstr)
        {
            String temp;
            temp = "<OFC>\r\n";
            temp = temp + "  <DTD>2\r\n";
            temp = temp + "  <CPAGE>1252\r\n";
            wstr.Write(temp);

            // Items that are neither bank nor credit-card message sets are skipped. Items itself
            // must not be null.
            for (int j = 0; j < this.Ofx.Items.Length; j++)
            {

                if (this.Ofx.Items[j] is BankResponseMessageSetV1)
                {
                    this.WriteOfcBank(wstr, (BankResponseMessageSetV1)this.Ofx.Items[j]);
                }

                if (this.Ofx.Items[j] is CreditcardResponseMessageSetV1)
                {
                    this.WriteOfcCC(wstr, (CreditcardResponseMessageSetV1)this.Ofx.Items[j]);
                }
            }
            // Close comes right after the root tag and flushes the output, so wstr cannot be
            // written to after this call.
            temp = "</OFC>";
            wstr.Write(temp);
            wstr.Close();
        }

        public void WriteOfcBank(TextWriter wstr, BankResponseMessageSetV1 bank)
        {
            // A null Items array writes nothing. Each entry is cast to
            // StatementTransactionResponse, so an entry of any other type throws.
            for (int i = 0; bank.Items != null && i < bank.Items.Length; i++)
            {
                WriteOfcBankStmt(wstr, (StatementTransactionResponse)bank.Items[i]);
            }
        }

        public void WriteOfcBankStmt(TextWriter wstr, StatementTransactionResponse resp)
        {
            wstr.WriteLine("  <ACCTSTMT>");
            wstr.WriteLine("   <ACCTFROM>");
            // BANKID and ACCTID are always written. BRANCHID is left out entirely when null,
            // rather than written empty.
            wstr.WriteLine("     <BANKID>" + resp.STMTRS.BANKACCTFROM.BANKID);
            if (resp.STMTRS.BANKACCTFROM.BRANCHID != null)
            {
                wstr.WriteLine("     <BRANCHID>" + resp.STMTRS.BANKACCTFROM.BRANCHID);
            }
            wstr.WriteLine("     <ACCTID>" + resp.STMTRS.BANKACCTFROM.ACCTID);

            // ACCTTYPE becomes a number: CHECKING gives 0, SAVINGS 1, MONEYMRKT 3, CREDITLINE 4,
            // and every other account type gives 7. Code 2 is never produced here; the credit-card
            // writer uses it.
            switch (resp.STMTRS.BANKACCTFROM.ACCTTYPE)
            {
                case AccountEnum.CHECKING:
                    wstr.WriteLine("     <ACCTTYPE>0");
                    break;
                case AccountEnum.SAVINGS:
                    wstr.WriteLine("     <ACCTTYPE>1");
                    break;
                case AccountEnum.MONEYMRKT:
                    wstr.WriteLine("     <ACCTTYPE>3");
                    break;
                case AccountEnum.CREDITLINE:
                    wstr.WriteLine("     <ACCTTYPE>4");
                    break;
                default:
                    wstr.WriteLine("     <ACCTTYPE>7");
                    break;
            }

            wstr.WriteLine("   </ACCTFROM>");
            // The ledger balance amount is passed to WriteOfcBtl as a string. LEDGERBAL must not
            // be null, because BALAMT is read from it without a check.
            this.WriteOfcBtl(wstr, resp.STMTRS.BANKTRANLIST, resp.STMTRS.LEDGERBAL.BALAMT);
            wstr.WriteLine("  </ACCTSTMT>");
        }

        public void WriteOfcCC(TextWriter wstr, CreditcardResponseMessageSetV1 cc)
        {
            // Same rules as WriteOfcBank: a null Items array writes nothing, and every entry must
            // be a CreditCardStatementTransactionResponse.
            for (int i = 0; cc.Items != null && i < cc.Items.Length; i++)
            {
                WriteOfcCCStmt(wstr, (CreditCardStatementTransactionResponse)cc.Items[i]);
            }
        }

        public void WriteOfcCCStmt(TextWriter wstr, CreditCardStatementTransactionResponse resp)
        {
            wstr.WriteLine("  <ACCTSTMT>");
            wstr.WriteLine("   <ACCTFROM>");
            // The card's ACCTID is written under both BANKID and ACCTID, and ACCTTYPE is the fixed
            // code 2.
            wstr.WriteLine("     <BANKID>" + resp.CCSTMTRS.CCACCTFROM.ACCTID);
            wstr.WriteLine("     <ACCTID>" + resp.CCSTMTRS.CCACCTFROM.ACCTID);
            wstr.WriteLine("     <ACCTTYPE>2");

            wstr.WriteLine("   </ACCTFROM>");
            this.WriteOfcBtl(wstr, resp.CCSTMTRS.BANKTRANLIST, resp.CCSTMTRS.LEDGERBAL.BALAMT);
            wstr.WriteLine("  </ACCTSTMT>");
        }

        /// <summary>
        /// Writes DTSTART and DTEND from the list, then the ledger amount supplied by the caller,
        /// then one STMTTRN block per transaction. STMTTRN must not be null.
        /// </summary>
        public void WriteOfcBtl(TextWriter wstr, BankTransactionList btl, String ledger)
        {
            wstr.WriteLine("   <STMTRS>");
            wstr.WriteLine("     <DTSTART>" + btl.DTSTART);
            wstr.WriteLine("     <DTEND>" + btl.DTEND);
            wstr.WriteLine("     <LEDGER>" + ledger);
            for (int i = 0; i < btl.STMTTRN.Length; i++)
            {
                wstr.WriteLine("       <STMTTRN>");
                // Transaction types map to numbers in case order, from CREDIT 0 up to DIRECTDEP
                // 11. PAYMENT is written as 1, the same code as DEBIT, and any type not listed
                // becomes 12.
                switch (btl.STMTTRN[i].TRNTYPE)
                {
                    case TransactionEnum.CREDIT:
                        wstr.WriteLine("         <TRNTYPE>0");
                        break;
                    case TransactionEnum.DEBIT:
                        wstr.WriteLine("         <TRNTYPE>1");
                        break;
                    case TransactionEnum.INT:
                        wstr.WriteLine("         <TRNTYPE>2");
                        break;
                    case TransactionEnum.DIV:
                        wstr.WriteLine("         <TRNTYPE>3");
                        break;
                    case TransactionEnum.SRVCHG:
                        wstr.WriteLine("         <TRNTYPE>4");
                        break;
                    case TransactionEnum.DEP:
                        wstr.WriteLine("         <TRNTYPE>5");
                        break;
                    case TransactionEnum.ATM:
                        wstr.WriteLine("         <TRNTYPE>6");
                        break;
                    case TransactionEnum.XFER:
                        wstr.WriteLine("         <TRNTYPE>7");
                        break;
                    case TransactionEnum.CHECK:
                        wstr.WriteLine("         <TRNTYPE>8");
                        break;
                    case TransactionEnum.DIRECTDEBIT:
                        wstr.WriteLine("         <TRNTYPE>9");
                        break;
                    case TransactionEnum.CASH:
                        wstr.WriteLine("         <TRNTYPE>10");
                        break;
                    case TransactionEnum.DIRECTDEP:
                        wstr.WriteLine("         <TRNTYPE>11");
                        break;
                    case TransactionEnum.PAYMENT:
                        wstr.WriteLine("         <TRNTYPE>1");
                        break;
                    default:
                        wstr.WriteLine("         <TRNTYPE>12");
                        break;
                }
                wstr.WriteLine("         <DTPOSTED>" + btl.STMTTRN[i].DTPOSTED);
                wstr.WriteLine("         <TRNAMT>" + btl.STMTTRN[i].TRNAMT);
                if (btl.STMTTRN[i].FITID != null)
                {
                    wstr.WriteLine("         <FITID>" + btl.STMTTRN[i].FITID);
                }
                if (btl.STMTTRN[i].CHECKNUM != null)
                {
                    // Here the check number goes out under the tag CHKNUM, while the OFX writer
                    // uses CHECKNUM.
                    wstr.WriteLine("         <CHKNUM>" + btl.STMTTRN[i].CHECKNUM);
                }
                if (btl.STMTTRN[i].SIC != null)
                {
                    wstr.WriteLine("         <SIC>" + btl.STMTTRN[i].SIC);
                }
                if (btl.STMTTRN[i].PAYEEID != null)
                {
                    wstr.WriteLine("         <PAYEEID>" + btl.STMTTRN[i].PAYEEID);
                }
                if (btl.STMTTRN[i].NAME_PAYEE != null)
                {
                    wstr.WriteLine("         <NAME>" + btl.STMTTRN[i].NAME_PAYEE);
                }
                if (btl.STMTTRN[i].MEMO != null)
                {
                    wstr.WriteLine("         <MEMO>" + btl.STMTTRN[i].MEMO);
                }
                wstr.WriteLine("       </STMTTRN>");
            }
            wstr.WriteLine("   </STMTRS>");
        }
    }
}
