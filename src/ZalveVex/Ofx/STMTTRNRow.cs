namespace ZalveVex.Ofx
{
    using System;
    using System.Data;
    using System.Xml.Serialization;
    

    /// <summary>
    ///Represents strongly named DataRow class.
    ///</summary>
    public class STMTTRNRow : DataRow {
        
        /// <summary>
        /// Typed handle on the owning table; every accessor and null helper reads its column
        /// objects from here instead of looking columns up by name.
        /// </summary>
        private STMTTRNDataTable tableSTMTTRN;
        
        internal STMTTRNRow(DataRowBuilder rb) : 
                base(rb) {
            // The cast holds only when this row was built by STMTTRNDataTable's row factory; a
            // DataRowBuilder from any other table makes this throw InvalidCastException, so rows
            // must come from that table's NewRow.
            this.tableSTMTTRN = ((STMTTRNDataTable)(this.Table));
        }
        
        /// <summary>
        ///Gets or sets the TRNTYPE.</summary>
        public TransactionEnum TRNTYPE {
            get {
                // A DBNull cell makes this unboxing cast throw InvalidCastException, so check
                // IsTRNTYPENull first whenever the type may be absent from the statement.
                return ((TransactionEnum)(this[this.tableSTMTTRN.TRNTYPEColumn]));
            }
            set {
                // The boxed enum goes into the column as it is; the column's own type decides
                // whether the DataRow accepts or converts it.
                this[this.tableSTMTTRN.TRNTYPEColumn] = value;
            }
        }
        
        /// <summary>
        ///Gets or sets the DTPOSTED.</summary>
        public System.DateTime DTPOSTED {
            get {
                // Throws InvalidCastException on DBNull; a posting date left out of the statement
                // must be tested with IsDTPOSTEDNull before reading.
                return ((System.DateTime)(this[this.tableSTMTTRN.DTPOSTEDColumn]));
            }
            set {
                this[this.tableSTMTTRN.DTPOSTEDColumn] = value;
            }
        }
        
        /// <summary>
        ///Gets or sets the DTUSER.</summary>
        public System.DateTime DTUSER {
            get {
                // Throws InvalidCastException when the user date is unset, so guard with
                // IsDTUSERNull.
                return ((System.DateTime)(this[this.tableSTMTTRN.DTUSERColumn]));
            }
            set {
                this[this.tableSTMTTRN.DTUSERColumn] = value;
            }
        }
        
        /// <summary>
        ///Gets or sets the DTAVAIL.</summary>
        public System.DateTime DTAVAIL {
            get {
                // Throws InvalidCastException when the availability date is unset, so guard with
                // IsDTAVAILNull.
                return ((System.DateTime)(this[this.tableSTMTTRN.DTAVAILColumn]));
            }
            set {
                this[this.tableSTMTTRN.DTAVAILColumn] = value;
            }
        }
        
        /// <summary>
        ///Gets or sets the TRNAMT.</summary>
        public double TRNAMT {
            get {
                // Unboxes straight to double, so the cell must hold a double or DBNull; DBNull
                // throws InvalidCastException, so check IsTRNAMTNull first.
                return ((double)(this[this.tableSTMTTRN.TRNAMTColumn]));
            }
            set {
                this[this.tableSTMTTRN.TRNAMTColumn] = value;
            }
        }
        
        /// <summary>
        ///Gets or sets the FITID.</summary>
        public string FITID {
            get {
                // A missing FITID is stored as DBNull, not null, and casting DBNull to string
                // throws; callers that compare or dedupe on this id must test IsFITIDNull first.
                return ((string)(this[this.tableSTMTTRN.FITIDColumn]));
            }
            set {
                this[this.tableSTMTTRN.FITIDColumn] = value;
            }
        }
        
        /// <summary>
        ///Gets or sets the CHECKNUM.</summary>
        public string CHECKNUM {
            get {
                // Throws InvalidCastException when no check number is stored, which is the usual
                // case for transactions that are not checks.
                return ((string)(this[this.tableSTMTTRN.CHECKNUMColumn]));
            }
            set {
                this[this.tableSTMTTRN.CHECKNUMColumn] = value;
            }
        }
        
        /// <summary>
        ///Gets or sets the REFNUM.</summary>
        public string REFNUM {
            get {
                // Throws InvalidCastException on DBNull; guard with IsREFNUMNull.
                return ((string)(this[this.tableSTMTTRN.REFNUMColumn]));
            }
            set {
                this[this.tableSTMTTRN.REFNUMColumn] = value;
            }
        }
        
        /// <summary>
        ///Gets or sets the SIC.</summary>
        public string SIC {
            get {
                // Kept as a string, so leading zeros and non-numeric codes pass through unchanged;
                // throws on DBNull.
                return ((string)(this[this.tableSTMTTRN.SICColumn]));
            }
            set {
                this[this.tableSTMTTRN.SICColumn] = value;
            }
        }
        
        /// <summary>
        ///Gets or sets the PAYEEID.</summary>
        public string PAYEEID {
            get {
                // Throws InvalidCastException on DBNull; guard with IsPAYEEIDNull.
                return ((string)(this[this.tableSTMTTRN.PAYEEIDColumn]));
            }
            set {
                this[this.tableSTMTTRN.PAYEEIDColumn] = value;
            }
        }
        
        /// <summary>
        ///Gets or sets the NAME.</summary>
        public string NAME {
            get {
                // Throws InvalidCastException on DBNull; guard with IsNAMENull.
                return ((string)(this[this.tableSTMTTRN.NAMEColumn]));
            }
            set {
                this[this.tableSTMTTRN.NAMEColumn] = value;
            }
        }
        
        /// <summary>
        ///Gets or sets the MEMO.</summary>
        public string MEMO {
            get {
                // Throws InvalidCastException on DBNull; guard with IsMEMONull.
                return ((string)(this[this.tableSTMTTRN.MEMOColumn]));
            }
            set {
                this[this.tableSTMTTRN.MEMOColumn] = value;
            }
        }
        
        /// <summary>
        ///Indicates whether TRNTYPE properties is Nothing.</summary>
        public bool IsTRNTYPENull() {
            // Only DBNull, or a null stored in the cell, counts as missing; an empty string or
            // zero is reported as present.
            return this.IsNull(this.tableSTMTTRN.TRNTYPEColumn);
        }
        
        /// <summary>
        ///Sets the TRNTYPE properties to Nothing.</summary>
        public void SetTRNTYPENull() {
            // The setters cannot clear a value-typed field, so this stores DBNull directly;
            // afterwards the getter throws until a value is set again.
            this[this.tableSTMTTRN.TRNTYPEColumn] = System.Convert.DBNull;
        }
        
        /// <summary>
        ///Indicates whether DTPOSTED properties is Nothing.</summary>
        public bool IsDTPOSTEDNull() {
            return this.IsNull(this.tableSTMTTRN.DTPOSTEDColumn);
        }
        
        /// <summary>
        ///Sets the DTPOSTED properties to Nothing.</summary>
        public void SetDTPOSTEDNull() {
            this[this.tableSTMTTRN.DTPOSTEDColumn] = System.Convert.DBNull;
        }
        
        /// <summary>
        ///Indicates whether DTUSER properties is Nothing.</summary>
        public bool IsDTUSERNull() {
            return this.IsNull(this.tableSTMTTRN.DTUSERColumn);
        }
        
        /// <summary>
        ///Sets the DTUSER properties to Nothing.</summary>
        public void SetDTUSERNull() {
            this[this.tableSTMTTRN.DTUSERColumn] = System.Convert.DBNull;
        }
        
        /// <summary>
        ///Indicates whether DTAVAIL properties is Nothing.</summary>
        public bool IsDTAVAILNull() {
            return this.IsNull(this.tableSTMTTRN.DTAVAILColumn);
        }
        
        /// <summary>
        ///Sets the DTAVAIL properties to Nothing.</summary>
        public void SetDTAVAILNull() {
            this[this.tableSTMTTRN.DTAVAILColumn] = System.Convert.DBNull;
        }
        
        /// <summary>
        ///Indicates whether TRNAMT properties is Nothing.</summary>
        public bool IsTRNAMTNull() {
            return this.IsNull(this.tableSTMTTRN.TRNAMTColumn);
        }
        
        /// <summary>
        ///Sets the TRNAMT properties to Nothing.</summary>
        public void SetTRNAMTNull() {
            // Clearing the amount is different from setting it to 0.0; IsTRNAMTNull tells the two
            // apart.
            this[this.tableSTMTTRN.TRNAMTColumn] = System.Convert.DBNull;
        }
        
        /// <summary>
        ///Indicates whether FITID properties is Nothing.</summary>
        public bool IsFITIDNull() {
            return this.IsNull(this.tableSTMTTRN.FITIDColumn);
        }
        
        /// <summary>
        ///Sets the FITID properties to Nothing.</summary>
        public void SetFITIDNull() {
            // After clearing, FITID reads throw rather than return null, so any code keyed on the
            // id has to handle rows without one.
            this[this.tableSTMTTRN.FITIDColumn] = System.Convert.DBNull;
        }
        
        /// <summary>
        ///Indicates whether CHECKNUM properties is Nothing.</summary>
        public bool IsCHECKNUMNull() {
            return this.IsNull(this.tableSTMTTRN.CHECKNUMColumn);
        }
        
        /// <summary>
        ///Sets the CHECKNUM properties to Nothing.</summary>
        public void SetCHECKNUMNull() {
            this[this.tableSTMTTRN.CHECKNUMColumn] = System.Convert.DBNull;
        }
        
        /// <summary>
        ///Indicates whether REFNUM properties is Nothing.</summary>
        public bool IsREFNUMNull() {
            return this.IsNull(this.tableSTMTTRN.REFNUMColumn);
        }
        
        /// <summary>
        ///Sets the REFNUM properties to Nothing.</summary>
        public void SetREFNUMNull() {
            this[this.tableSTMTTRN.REFNUMColumn] = System.Convert.DBNull;
        }
        
        /// <summary>
        ///Indicates whether SIC properties is Nothing.</summary>
        public bool IsSICNull() {
            return this.IsNull(this.tableSTMTTRN.SICColumn);
        }
        
        /// <summary>
        ///Sets the SIC properties to Nothing.</summary>
        public void SetSICNull() {
            this[this.tableSTMTTRN.SICColumn] = System.Convert.DBNull;
        }
        
        /// <summary>
        ///Indicates whether PAYEEID properties is Nothing.</summary>
        public bool IsPAYEEIDNull() {
            return this.IsNull(this.tableSTMTTRN.PAYEEIDColumn);
        }
        
        /// <summary>
        ///Sets the PAYEEID properties to Nothing.</summary>
        public void SetPAYEEIDNull() {
            this[this.tableSTMTTRN.PAYEEIDColumn] = System.Convert.DBNull;
        }
        
        /// <summary>
        ///Indicates whether NAME properties is Nothing.</summary>
        public bool IsNAMENull() {
            return this.IsNull(this.tableSTMTTRN.NAMEColumn);
        }
        
        /// <summary>
        ///Sets the NAME properties to Nothing.</summary>
        public void SetNAMENull() {
            this[this.tableSTMTTRN.NAMEColumn] = System.Convert.DBNull;
        }
        
        /// <summary>
        ///Indicates whether MEMO properties is Nothing.</summary>
        public bool IsMEMONull() {
            return this.IsNull(this.tableSTMTTRN.MEMOColumn);
        }
        
        /// <summary>
        ///Sets the MEMO properties to Nothing.</summary>
        public void SetMEMONull() {
            this[this.tableSTMTTRN.MEMOColumn] = System.Convert.DBNull;
        }
    }
    
    /// <summary>
    ///Row event argument class.
    ///</summary>
    public class STMTTRNRowChangeEvent : EventArgs {
        
        /// <summary>
        /// Holds a reference to the live row, not a copy, so handlers see later edits made to it.
        /// </summary>
        private STMTTRNRow eventRow;

        private DataRowAction eventAction;
        
        /// <summary>
        /// Neither argument is checked; a null row is carried through and only fails when a handler
        /// dereferences Row.
        /// </summary>
        public STMTTRNRowChangeEvent(STMTTRNRow row, DataRowAction action) {
            this.eventRow = row;
            this.eventAction = action;
        }
        
        /// <summary>
        ///Gets the Row property.</summary>
        public STMTTRNRow Row {
            get {
                return this.eventRow;
            }
        }
        
        /// <summary>
        ///Gets the Action property.</summary>
        public DataRowAction Action {
            get {
                return this.eventAction;
            }
        }
    }
}
