namespace ZalveVex.Ofx {
    
    
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    public class STMTTRNDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
        
        private global::System.Data.DataColumn columnSTMTTRN_Id;
        
        private global::System.Data.DataColumn columnACCOUNT_Id;
        
        private global::System.Data.DataColumn columnTRNTYPE;
        
        private global::System.Data.DataColumn columnDTPOSTED;
        
        private global::System.Data.DataColumn columnDTUSER;
        
        private global::System.Data.DataColumn columnDTAVAIL;
        
        private global::System.Data.DataColumn columnTRNAMT;
        
        private global::System.Data.DataColumn columnFITID;
        
        private global::System.Data.DataColumn columnCHECKNUM;
        
        private global::System.Data.DataColumn columnREFNUM;
        
        private global::System.Data.DataColumn columnSIC;
        
        private global::System.Data.DataColumn columnPAYEEID;
        
        private global::System.Data.DataColumn columnNAME;
        
        private global::System.Data.DataColumn columnMEMO;
        
        private bool m_suspendValidation = false;
        
        private STMTTRNRowChangeEventHandler STMTTRNRowChangedEvent;
        
        private STMTTRNRowChangeEventHandler STMTTRNRowChangingEvent;
        
        private STMTTRNRowChangeEventHandler STMTTRNRowDeletedEvent;
        
        private STMTTRNRowChangeEventHandler STMTTRNRowDeletingEvent;
        
        private TRNTYPEChangeEventHandler TRNTYPEChangingEvent;
        
        private TRNTYPEChangeEventHandler TRNTYPEChangedEvent;
        
        private DTPOSTEDChangeEventHandler DTPOSTEDChangingEvent;
        
        private DTPOSTEDChangeEventHandler DTPOSTEDChangedEvent;
        
        private DTUSERChangeEventHandler DTUSERChangingEvent;
        
        private DTUSERChangeEventHandler DTUSERChangedEvent;
        
        private DTAVAILChangeEventHandler DTAVAILChangingEvent;
        
        private DTAVAILChangeEventHandler DTAVAILChangedEvent;
        
        private TRNAMTChangeEventHandler TRNAMTChangingEvent;
        
        private TRNAMTChangeEventHandler TRNAMTChangedEvent;
        
        private FITIDChangeEventHandler FITIDChangingEvent;
        
        private FITIDChangeEventHandler FITIDChangedEvent;
        
        private CHECKNUMChangeEventHandler CHECKNUMChangingEvent;
        
        private CHECKNUMChangeEventHandler CHECKNUMChangedEvent;
        
        private REFNUMChangeEventHandler REFNUMChangingEvent;
        
        private REFNUMChangeEventHandler REFNUMChangedEvent;
        
        private SICChangeEventHandler SICChangingEvent;
        
        private SICChangeEventHandler SICChangedEvent;
        
        private PAYEEIDChangeEventHandler PAYEEIDChangingEvent;
        
        private PAYEEIDChangeEventHandler PAYEEIDChangedEvent;
        
        private NAMEChangeEventHandler NAMEChangingEvent;
        
        private NAMEChangeEventHandler NAMEChangedEvent;
        
        private MEMOChangeEventHandler MEMOChangingEvent;
        
        private MEMOChangeEventHandler MEMOChangedEvent;

        /// <summary>
        ///Represents the strongly named DataColumn class.
        ///</summary>
        internal global::System.Data.DataColumn TRNTYPEColumn {
            get {
                return this.columnTRNTYPE;
            }
        }

        /// <summary>
        ///Represents the strongly named DataColumn class.
        ///</summary>
        internal global::System.Data.DataColumn DTPOSTEDColumn {
            get {
                return this.columnDTPOSTED;
            }
        }

        /// <summary>
        ///Represents the strongly named DataColumn class.
        ///</summary>
        internal global::System.Data.DataColumn DTUSERColumn {
            get {
                return this.columnDTUSER;
            }
        }

        /// <summary>
        ///Represents the strongly named DataColumn class.
        ///</summary>
        internal global::System.Data.DataColumn DTAVAILColumn {
            get {
                return this.columnDTAVAIL;
            }
        }

        /// <summary>
        ///Represents the strongly named DataColumn class.
        ///</summary>
        internal global::System.Data.DataColumn TRNAMTColumn {
            get {
                return this.columnTRNAMT;
            }
        }

        /// <summary>
        ///Represents the strongly named DataColumn class.
        ///</summary>
        internal global::System.Data.DataColumn FITIDColumn {
            get {
                return this.columnFITID;
            }
        }

        /// <summary>
        ///Represents the strongly named DataColumn class.
        ///</summary>
        internal global::System.Data.DataColumn CHECKNUMColumn {
            get {
                return this.columnCHECKNUM;
            }
        }

        /// <summary>
        ///Represents the strongly named DataColumn class.
        ///</summary>
        internal global::System.Data.DataColumn REFNUMColumn {
            get {
                return this.columnREFNUM;
            }
        }

        /// <summary>
        ///Represents the strongly named DataColumn class.
        ///</summary>
        internal global::System.Data.DataColumn SICColumn {
            get {
                return this.columnSIC;
            }
        }

        /// <summary>
        ///Represents the strongly named DataColumn class.
        ///</summary>
        internal global::System.Data.DataColumn PAYEEIDColumn {
            get {
                return this.columnPAYEEID;
            }
        }

        /// <summary>
        ///Represents the strongly named DataColumn class.
        ///</summary>
        internal global::System.Data.DataColumn NAMEColumn {
            get {
                return this.columnNAME;
            }
        }

        /// <summary>
        ///Represents the strongly named DataColumn class.
        ///</summary>
        internal global::System.Data.DataColumn MEMOColumn {
            get {
                return this.columnMEMO;
            }
        }

        public bool SuspendValidation {
            get {
                return this.m_suspendValidation;
            }
            set {
                this.m_suspendValidation = value;
            }
        }
        
        public STMTTRNDataTable() {
            this.TableName = "STMTTRN";
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }
        
        internal STMTTRNDataTable(global::System.Data.DataTable table) {
            this.TableName = table.TableName;
            if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                this.CaseSensitive = table.CaseSensitive;
            }
            if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                this.Locale = table.Locale;
            }
            if ((table.Namespace != table.DataSet.Namespace)) {
                this.Namespace = table.Namespace;
            }
            this.Prefix = table.Prefix;
            this.MinimumCapacity = table.MinimumCapacity;
        }
        
        protected STMTTRNDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
            this.InitVars();
        }
        
        internal void InitVars() {
            this.columnTRNTYPE = base.Columns["TRNTYPE"];
            this.columnDTPOSTED = base.Columns["DTPOSTED"];
            this.columnDTUSER = base.Columns["DTUSER"];
            this.columnDTAVAIL = base.Columns["DTAVAIL"];
            this.columnTRNAMT = base.Columns["TRNAMT"];
            this.columnFITID = base.Columns["FITID"];
            this.columnCHECKNUM = base.Columns["CHECKNUM"];
            this.columnREFNUM = base.Columns["REFNUM"];
            this.columnSIC = base.Columns["SIC"];
            this.columnPAYEEID = base.Columns["PAYEEID"];
            this.columnNAME = base.Columns["NAME"];
            this.columnMEMO = base.Columns["MEMO"];
        }
        
        private void InitClass() {
            this.columnSTMTTRN_Id = new global::System.Data.DataColumn("STMTTRN_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
            this.columnSTMTTRN_Id.ExtendedProperties.Add("Generator_ChangedEventName", "STMTTRN_IdChanged");
            this.columnSTMTTRN_Id.ExtendedProperties.Add("Generator_ChangingEventName", "STMTTRN_IdChanging");
            this.columnSTMTTRN_Id.ExtendedProperties.Add("Generator_ColumnPropNameInRow", "STMTTRN_Id");
            this.columnSTMTTRN_Id.ExtendedProperties.Add("Generator_ColumnPropNameInTable", "STMTTRN_IdColumn");
            this.columnSTMTTRN_Id.ExtendedProperties.Add("Generator_ColumnVarNameInTable", "columnSTMTTRN_Id");
            this.columnSTMTTRN_Id.ExtendedProperties.Add("Generator_DelegateName", "STMTTRN_IdChangeEventHandler");
            this.columnSTMTTRN_Id.ExtendedProperties.Add("Generator_EventArgName", "STMTTRN_IdChangeEventArg");
            base.Columns.Add(this.columnSTMTTRN_Id);
            this.columnACCOUNT_Id = new global::System.Data.DataColumn("ACCOUNT_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
            this.columnACCOUNT_Id.ExtendedProperties.Add("Generator_ChangedEventName", "ACCOUNT_IdChanged");
            this.columnACCOUNT_Id.ExtendedProperties.Add("Generator_ChangingEventName", "ACCOUNT_IdChanging");
            this.columnACCOUNT_Id.ExtendedProperties.Add("Generator_ColumnPropNameInRow", "ACCOUNT_Id");
            this.columnACCOUNT_Id.ExtendedProperties.Add("Generator_ColumnPropNameInTable", "ACCOUNT_IdColumn");
            this.columnACCOUNT_Id.ExtendedProperties.Add("Generator_ColumnVarNameInTable", "columnACCOUNT_Id");
            this.columnACCOUNT_Id.ExtendedProperties.Add("Generator_DelegateName", "ACCOUNT_IdChangeEventHandler");
            this.columnACCOUNT_Id.ExtendedProperties.Add("Generator_EventArgName", "ACCOUNT_IdChangeEventArg");
            base.Columns.Add(this.columnACCOUNT_Id);
            this.columnTRNTYPE = new global::System.Data.DataColumn("TRNTYPE", typeof(global::ZalveVex.Ofx.TransactionEnum), null, global::System.Data.MappingType.Element);
            this.columnTRNTYPE.ExtendedProperties.Add("Generator_ChangedEventName", "TRNTYPEChanged");
            this.columnTRNTYPE.ExtendedProperties.Add("Generator_ChangingEventName", "TRNTYPEChanging");
            this.columnTRNTYPE.ExtendedProperties.Add("Generator_ColumnPropNameInRow", "TRNTYPE");
            this.columnTRNTYPE.ExtendedProperties.Add("Generator_ColumnPropNameInTable", "TRNTYPEColumn");
            this.columnTRNTYPE.ExtendedProperties.Add("Generator_ColumnVarNameInTable", "columnTRNTYPE");
            this.columnTRNTYPE.ExtendedProperties.Add("Generator_DelegateName", "TRNTYPEChangeEventHandler");
            this.columnTRNTYPE.ExtendedProperties.Add("Generator_EventArgName", "TRNTYPEChangeEventArg");
            base.Columns.Add(this.columnTRNTYPE);
            this.columnDTPOSTED = new global::System.Data.DataColumn("DTPOSTED", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
            this.columnDTPOSTED.ExtendedProperties.Add("Generator_ChangedEventName", "DTPOSTEDChanged");
            this.columnDTPOSTED.ExtendedProperties.Add("Generator_ChangingEventName", "DTPOSTEDChanging");
            this.columnDTPOSTED.ExtendedProperties.Add("Generator_ColumnPropNameInRow", "DTPOSTED");
            this.columnDTPOSTED.ExtendedProperties.Add("Generator_ColumnPropNameInTable", "DTPOSTEDColumn");
            this.columnDTPOSTED.ExtendedProperties.Add("Generator_ColumnVarNameInTable", "columnDTPOSTED");
            this.columnDTPOSTED.ExtendedProperties.Add("Generator_DelegateName", "DTPOSTEDChangeEventHandler");
            this.columnDTPOSTED.ExtendedProperties.Add("Generator_EventArgName", "DTPOSTEDChangeEventArg");
            base.Columns.Add(this.columnDTPOSTED);
            this.columnDTUSER = new global::System.Data.DataColumn("DTUSER", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
            this.columnDTUSER.ExtendedProperties.Add("Generator_ChangedEventName", "DTUSERChanged");
            this.columnDTUSER.ExtendedProperties.Add("Generator_ChangingEventName", "DTUSERChanging");
            this.columnDTUSER.ExtendedProperties.Add("Generator_ColumnPropNameInRow", "DTUSER");
            this.columnDTUSER.ExtendedProperties.Add("Generator_ColumnPropNameInTable", "DTUSERColumn");
            this.columnDTUSER.ExtendedProperties.Add("Generator_ColumnVarNameInTable", "columnDTUSER");
            this.columnDTUSER.ExtendedProperties.Add("Generator_DelegateName", "DTUSERChangeEventHandler");
            this.columnDTUSER.ExtendedProperties.Add("Generator_EventArgName", "DTUSERChangeEventArg");
            base.Columns.Add(this.columnDTUSER);
            this.columnDTAVAIL = new global::System.Data.DataColumn("DTAVAIL", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
            this.columnDTAVAIL.ExtendedProperties.Add("Generator_ChangedEventName", "DTAVAILChanged");
            this.columnDTAVAIL.ExtendedProperties.Add("Generator_ChangingEventName", "DTAVAILChanging");
            this.columnDTAVAIL.ExtendedProperties.Add("Generator_ColumnPropNameInRow", "DTAVAIL");
            this.columnDTAVAIL.ExtendedProperties.Add("Generator_ColumnPropNameInTable", "DTAVAILColumn");
            this.columnDTAVAIL.ExtendedProperties.Add("Generator_ColumnVarNameInTable", "columnDTAVAIL");
            this.columnDTAVAIL.ExtendedProperties.Add("Generator_DelegateName", "DTAVAILChangeEventHandler");
            this.columnDTAVAIL.ExtendedProperties.Add("Generator_EventArgName", "DTAVAILChangeEventArg");
            base.Columns.Add(this.columnDTAVAIL);
            this.columnTRNAMT = new global::System.Data.DataColumn("TRNAMT", typeof(double), null, global::System.Data.MappingType.Element);
            this.columnTRNAMT.ExtendedProperties.Add("Generator_ChangedEventName", "TRNAMTChanged");
            this.columnTRNAMT.ExtendedProperties.Add("Generator_ChangingEventName", "TRNAMTChanging");
            this.columnTRNAMT.ExtendedProperties.Add("Generator_ColumnPropNameInRow", "TRNAMT");
            this.columnTRNAMT.ExtendedProperties.Add("Generator_ColumnPropNameInTable", "TRNAMTColumn");
            this.columnTRNAMT.ExtendedProperties.Add("Generator_ColumnVarNameInTable", "columnTRNAMT");
            this.columnTRNAMT.ExtendedProperties.Add("Generator_DelegateName", "TRNAMTChangeEventHandler");
            this.columnTRNAMT.ExtendedProperties.Add("Generator_EventArgName", "TRNAMTChangeEventArg");
            base.Columns.Add(this.columnTRNAMT);
            this.columnFITID = new global::System.Data.DataColumn("FITID", typeof(string), null, global::System.Data.MappingType.Element);
            this.columnFITID.ExtendedProperties.Add("Generator_ChangedEventName", "FITIDChanged");
            this.columnFITID.ExtendedProperties.Add("Generator_ChangingEventName", "FITIDChanging");
            this.columnFITID.ExtendedProperties.Add("Generator_ColumnPropNameInRow", "FITID");
            this.columnFITID.ExtendedProperties.Add("Generator_ColumnPropNameInTable", "FITIDColumn");
            this.columnFITID.ExtendedProperties.Add("Generator_ColumnVarNameInTable", "columnFITID");
            this.columnFITID.ExtendedProperties.Add("Generator_DelegateName", "FITIDChangeEventHandler");
            this.columnFITID.ExtendedProperties.Add("Generator_EventArgName", "FITIDChangeEventArg");
            base.Columns.Add(this.columnFITID);
            this.columnCHECKNUM = new global::System.Data.DataColumn("CHECKNUM", typeof(string), null, global::System.Data.MappingType.Element);
            this.columnCHECKNUM.ExtendedProperties.Add("Generator_ChangedEventName", "CHECKNUMChanged");
            this.columnCHECKNUM.ExtendedProperties.Add("Generator_ChangingEventName", "CHECKNUMChanging");
            this.columnCHECKNUM.ExtendedProperties.Add("Generator_ColumnPropNameInRow", "CHECKNUM");
            this.columnCHECKNUM.ExtendedProperties.Add("Generator_ColumnPropNameInTable", "CHECKNUMColumn");
            this.columnCHECKNUM.ExtendedProperties.Add("Generator_ColumnVarNameInTable", "columnCHECKNUM");
            this.columnCHECKNUM.ExtendedProperties.Add("Generator_DelegateName", "CHECKNUMChangeEventHandler");
            this.columnCHECKNUM.ExtendedProperties.Add("Generator_EventArgName", "CHECKNUMChangeEventArg");
            base.Columns.Add(this.columnCHECKNUM);
            this.columnREFNUM = new global::System.Data.DataColumn("REFNUM", typeof(string), null, global::System.Data.MappingType.Element);
            this.columnREFNUM.ExtendedProperties.Add("Generator_ChangedEventName", "REFNUMChanged");
            this.columnREFNUM.ExtendedProperties.Add("Generator_ChangingEventName", "REFNUMChanging");
            this.columnREFNUM.ExtendedProperties.Add("Generator_ColumnPropNameInRow", "REFNUM");
            this.columnREFNUM.ExtendedProperties.Add("Generator_ColumnPropNameInTable", "REFNUMColumn");
            this.columnREFNUM.ExtendedProperties.Add("Generator_ColumnVarNameInTable", "columnREFNUM");
            this.columnREFNUM.ExtendedProperties.Add("Generator_DelegateName", "REFNUMChangeEventHandler");
            this.columnREFNUM.ExtendedProperties.Add("Generator_EventArgName", "REFNUMChangeEventArg");
            base.Columns.Add(this.columnREFNUM);
            this.columnSIC = new global::System.Data.DataColumn("SIC", typeof(string), null, global::System.Data.MappingType.Element);
            this.columnSIC.ExtendedProperties.Add("Generator_ChangedEventName", "SICChanged");
            this.columnSIC.ExtendedProperties.Add("Generator_ChangingEventName", "SICChanging");
            this.columnSIC.ExtendedProperties.Add("Generator_ColumnPropNameInRow", "SIC");
            this.columnSIC.ExtendedProperties.Add("Generator_ColumnPropNameInTable", "SICColumn");
            this.columnSIC.ExtendedProperties.Add("Generator_ColumnVarNameInTable", "columnSIC");
            this.columnSIC.ExtendedProperties.Add("Generator_DelegateName", "SICChangeEventHandler");
            this.columnSIC.ExtendedProperties.Add("Generator_EventArgName", "SICChangeEventArg");
            base.Columns.Add(this.columnSIC);
            this.columnPAYEEID = new global::System.Data.DataColumn("PAYEEID", typeof(string), null, global::System.Data.MappingType.Element);
            this.columnPAYEEID.ExtendedProperties.Add("Generator_ChangedEventName", "PAYEEIDChanged");
            this.columnPAYEEID.ExtendedProperties.Add("Generator_ChangingEventName", "PAYEEIDChanging");
            this.columnPAYEEID.ExtendedProperties.Add("Generator_ColumnPropNameInRow", "PAYEEID");
            this.columnPAYEEID.ExtendedProperties.Add("Generator_ColumnPropNameInTable", "PAYEEIDColumn");
            this.columnPAYEEID.ExtendedProperties.Add("Generator_ColumnVarNameInTable", "columnPAYEEID");
            this.columnPAYEEID.ExtendedProperties.Add("Generator_DelegateName", "PAYEEIDChangeEventHandler");
            this.columnPAYEEID.ExtendedProperties.Add("Generator_EventArgName", "PAYEEIDChangeEventArg");
            base.Columns.Add(this.columnPAYEEID);
            this.columnNAME = new global::System.Data.DataColumn("NAME", typeof(string), null, global::System.Data.MappingType.Element);
            this.columnNAME.ExtendedProperties.Add("Generator_ChangedEventName", "NAMEChanged");
            this.columnNAME.ExtendedProperties.Add("Generator_ChangingEventName", "NAMEChanging");
            this.columnNAME.ExtendedProperties.Add("Generator_ColumnPropNameInRow", "NAME");
            this.columnNAME.ExtendedProperties.Add("Generator_ColumnPropNameInTable", "NAMEColumn");
            this.columnNAME.ExtendedProperties.Add("Generator_ColumnVarNameInTable", "columnNAME");
            this.columnNAME.ExtendedProperties.Add("Generator_DelegateName", "NAMEChangeEventHandler");
            this.columnNAME.ExtendedProperties.Add("Generator_EventArgName", "NAMEChangeEventArg");
            base.Columns.Add(this.columnNAME);
            this.columnMEMO = new global::System.Data.DataColumn("MEMO", typeof(string), null, global::System.Data.MappingType.Element);
            this.columnMEMO.ExtendedProperties.Add("Generator_ChangedEventName", "MEMOChanged");
            this.columnMEMO.ExtendedProperties.Add("Generator_ChangingEventName", "MEMOChanging");
            this.columnMEMO.ExtendedProperties.Add("Generator_ColumnPropNameInRow", "MEMO");
            this.columnMEMO.ExtendedProperties.Add("Generator_ColumnPropNameInTable", "MEMOColumn");
            this.columnMEMO.ExtendedProperties.Add("Generator_ColumnVarNameInTable", "columnMEMO");
            this.columnMEMO.ExtendedProperties.Add("Generator_DelegateName", "MEMOChangeEventHandler");
            this.columnMEMO.ExtendedProperties.Add("Generator_EventArgName", "MEMOChangeEventArg");
            base.Columns.Add(this.columnMEMO);
            this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                            this.columnSTMTTRN_Id}, true));
            this.columnSTMTTRN_Id.AutoIncrement = true;
            this.columnSTMTTRN_Id.AllowDBNull = false;
            this.columnSTMTTRN_Id.Unique = true;
            this.ExtendedProperties.Add("Generator_RowClassName", "STMTTRNRow");
            this.ExtendedProperties.Add("Generator_RowEvArgName", "STMTTRNRowChangeEvent");
            this.ExtendedProperties.Add("Generator_RowEvHandlerName", "STMTTRNRowChangeEventHandler");
            this.ExtendedProperties.Add("Generator_SuspendValidationPropName", "SuspendValidation");
            this.ExtendedProperties.Add("Generator_SuspendValidationVarName", "m_suspendValidation");
            this.ExtendedProperties.Add("Generator_TableClassName", "STMTTRNDataTable");
            this.ExtendedProperties.Add("Generator_TablePropName", "STMTTRN");
            this.ExtendedProperties.Add("Generator_TableVarName", "tableSTMTTRN");
        }
        
        public STMTTRNRow NewSTMTTRNRow() {
            return ((STMTTRNRow)(this.NewRow()));
        }

        public global::System.Collections.IEnumerator GetEnumerator() {
            return this.Rows.GetEnumerator();
        }

        public override global::System.Data.DataTable Clone() {
            STMTTRNDataTable cln = ((STMTTRNDataTable)(base.Clone()));
            cln.InitVars();
            return cln;
        }
        
        protected override global::System.Data.DataTable CreateInstance() {
            return new STMTTRNDataTable();
        }
        
        protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
            return new STMTTRNRow(builder);
        }
        
        protected override global::System.Type GetRowType() {
            return typeof(STMTTRNRow);
        }
        
        protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
            base.OnRowChanged(e);
            if ((this.STMTTRNRowChangedEvent != null)) {
                this.STMTTRNRowChangedEvent(this, new STMTTRNRowChangeEvent(((STMTTRNRow)(e.Row)), e.Action));
            }
        }
        
        protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
            base.OnRowChanging(e);
            if ((this.STMTTRNRowChangingEvent != null)) {
                this.STMTTRNRowChangingEvent(this, new STMTTRNRowChangeEvent(((STMTTRNRow)(e.Row)), e.Action));
            }
        }
        
        protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
            base.OnRowDeleted(e);
            if ((this.STMTTRNRowDeletedEvent != null)) {
                this.STMTTRNRowDeletedEvent(this, new STMTTRNRowChangeEvent(((STMTTRNRow)(e.Row)), e.Action));
            }
        }
        
        protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
            base.OnRowDeleting(e);
            if ((this.STMTTRNRowDeletingEvent != null)) {
                this.STMTTRNRowDeletingEvent(this, new STMTTRNRowChangeEvent(((STMTTRNRow)(e.Row)), e.Action));
            }
        }
        
        public void RemoveROWRow(STMTTRNRow row) {
            this.Rows.Remove(row);
        }

        protected override void OnColumnChanging(global::System.Data.DataColumnChangeEventArgs e) {
            base.OnColumnChanging(e);
            if (this.SuspendValidation) {
                return;
            }
            if ((e.Column.ColumnName == "TRNTYPE")) {
                if ((this.TRNTYPEChangingEvent != null)) {
                    this.TRNTYPEChangingEvent(this, new TRNTYPEChangeEventArg(e));
                }
            }
            else
                    if ((e.Column.ColumnName == "DTPOSTED")) {
                        if ((this.DTPOSTEDChangingEvent != null)) {
                            this.DTPOSTEDChangingEvent(this, new DTPOSTEDChangeEventArg(e));
                        }
                    }
                    else
                        if ((e.Column.ColumnName == "DTUSER")) {
                            if ((this.DTUSERChangingEvent != null)) {
                                this.DTUSERChangingEvent(this, new DTUSERChangeEventArg(e));
                            }
                        }
                        else
                            if ((e.Column.ColumnName == "DTAVAIL")) {
                                if ((this.DTAVAILChangingEvent != null)) {
                                    this.DTAVAILChangingEvent(this, new DTAVAILChangeEventArg(e));
                                }
                            }
                            else
                                if ((e.Column.ColumnName == "TRNAMT")) {
                                    if ((this.TRNAMTChangingEvent != null)) {
                                        this.TRNAMTChangingEvent(this, new TRNAMTChangeEventArg(e));
                                    }
                                }
                                else
                                    if ((e.Column.ColumnName == "FITID")) {
                                        if ((this.FITIDChangingEvent != null)) {
                                            this.FITIDChangingEvent(this, new FITIDChangeEventArg(e));
                                        }
                                    }
                                    else
                                        if ((e.Column.ColumnName == "CHECKNUM")) {
                                            if ((this.CHECKNUMChangingEvent != null)) {
                                                this.CHECKNUMChangingEvent(this, new CHECKNUMChangeEventArg(e));
                                            }
                                        }
                                        else
                                            if ((e.Column.ColumnName == "REFNUM")) {
                                                if ((this.REFNUMChangingEvent != null)) {
                                                    this.REFNUMChangingEvent(this, new REFNUMChangeEventArg(e));
                                                }
                                            }
                                            else
                                                if ((e.Column.ColumnName == "SIC")) {
                                                    if ((this.SICChangingEvent != null)) {
                                                        this.SICChangingEvent(this, new SICChangeEventArg(e));
                                                    }
                                                }
                                                else
                                                    if ((e.Column.ColumnName == "PAYEEID")) {
                                                        if ((this.PAYEEIDChangingEvent != null)) {
                                                            this.PAYEEIDChangingEvent(this, new PAYEEIDChangeEventArg(e));
                                                        }
                                                    }
                                                    else
                                                        if ((e.Column.ColumnName == "NAME")) {
                                                            if ((this.NAMEChangingEvent != null)) {
                                                                this.NAMEChangingEvent(this, new NAMEChangeEventArg(e));
                                                            }
                                                        }
                                                        else
                                                            if ((e.Column.ColumnName == "MEMO")) {
                                                                if ((this.MEMOChangingEvent != null)) {
                                                                    this.MEMOChangingEvent(this, new MEMOChangeEventArg(e));
                                                                }
                                                            }
        }
        
        protected override void OnColumnChanged(global::System.Data.DataColumnChangeEventArgs e) {
            base.OnColumnChanged(e);
            if (this.SuspendValidation) {
                return;
            }
            if ((e.Column.ColumnName == "TRNTYPE")) {
                if ((this.TRNTYPEChangedEvent != null)) {
                    this.TRNTYPEChangedEvent(this, new TRNTYPEChangeEventArg(e));
                }
            }
            else
                    if ((e.Column.ColumnName == "DTPOSTED")) {
                        if ((this.DTPOSTEDChangedEvent != null)) {
                            this.DTPOSTEDChangedEvent(this, new DTPOSTEDChangeEventArg(e));
                        }
                    }
                    else
                        if ((e.Column.ColumnName == "DTUSER")) {
                            if ((this.DTUSERChangedEvent != null)) {
                                this.DTUSERChangedEvent(this, new DTUSERChangeEventArg(e));
                            }
                        }
                        else
                            if ((e.Column.ColumnName == "DTAVAIL")) {
                                if ((this.DTAVAILChangedEvent != null)) {
                                    this.DTAVAILChangedEvent(this, new DTAVAILChangeEventArg(e));
                                }
                            }
                            else
                                if ((e.Column.ColumnName == "TRNAMT")) {
                                    if ((this.TRNAMTChangedEvent != null)) {
                                        this.TRNAMTChangedEvent(this, new TRNAMTChangeEventArg(e));
                                    }
                                }
                                else
                                    if ((e.Column.ColumnName == "FITID")) {
                                        if ((this.FITIDChangedEvent != null)) {
                                            this.FITIDChangedEvent(this, new FITIDChangeEventArg(e));
                                        }
                                    }
                                    else
                                        if ((e.Column.ColumnName == "CHECKNUM")) {
                                            if ((this.CHECKNUMChangedEvent != null)) {
                                                this.CHECKNUMChangedEvent(this, new CHECKNUMChangeEventArg(e));
                                            }
                                        }
                                        else
                                            if ((e.Column.ColumnName == "REFNUM")) {
                                                if ((this.REFNUMChangedEvent != null)) {
                                                    this.REFNUMChangedEvent(this, new REFNUMChangeEventArg(e));
                                                }
                                            }
                                            else
                                                if ((e.Column.ColumnName == "SIC")) {
                                                    if ((this.SICChangedEvent != null)) {
                                                        this.SICChangedEvent(this, new SICChangeEventArg(e));
                                                    }
                                                }
                                                else
                                                    if ((e.Column.ColumnName == "PAYEEID")) {
                                                        if ((this.PAYEEIDChangedEvent != null)) {
                                                            this.PAYEEIDChangedEvent(this, new PAYEEIDChangeEventArg(e));
                                                        }
                                                    }
                                                    else
                                                        if ((e.Column.ColumnName == "NAME")) {
                                                            if ((this.NAMEChangedEvent != null)) {
                                                                this.NAMEChangedEvent(this, new NAMEChangeEventArg(e));
                                                            }
                                                        }
                                                        else
                                                            if ((e.Column.ColumnName == "MEMO")) {
                                                                if ((this.MEMOChangedEvent != null)) {
                                                                    this.MEMOChangedEvent(this, new MEMOChangeEventArg(e));
                                                                }
                                                            }
        }
        
        public event STMTTRNRowChangeEventHandler STMTTRNRowChanged {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.STMTTRNRowChangedEvent = ((STMTTRNRowChangeEventHandler)(global::System.Delegate.Combine(this.STMTTRNRowChangedEvent, value)));
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.STMTTRNRowChangedEvent = ((STMTTRNRowChangeEventHandler)(global::System.Delegate.Remove(this.STMTTRNRowChangedEvent, value)));
            }
        }
        
        public event STMTTRNRowChangeEventHandler STMTTRNRowChanging {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.STMTTRNRowChangingEvent = ((STMTTRNRowChangeEventHandler)(global::System.Delegate.Combine(this.STMTTRNRowChangingEvent, value)));
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.STMTTRNRowChangingEvent = ((STMTTRNRowChangeEventHandler)(global::System.Delegate.Remove(this.STMTTRNRowChangingEvent, value)));
            }
        }
        
        public event STMTTRNRowChangeEventHandler STMTTRNRowDeleted {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.STMTTRNRowDeletedEvent = ((STMTTRNRowChangeEventHandler)(global::System.Delegate.Combine(this.STMTTRNRowDeletedEvent, value)));
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.STMTTRNRowDeletedEvent = ((STMTTRNRowChangeEventHandler)(global::System.Delegate.Remove(this.STMTTRNRowDeletedEvent, value)));
            }
        }
        
        public event STMTTRNRowChangeEventHandler STMTTRNRowDeleting {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.STMTTRNRowDeletingEvent = ((STMTTRNRowChangeEventHandler)(global::System.Delegate.Combine(this.STMTTRNRowDeletingEvent, value)));
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.STMTTRNRowDeletingEvent = ((STMTTRNRowChangeEventHandler)(global::System.Delegate.Remove(this.STMTTRNRowDeletingEvent, value)));
            }
        }
        
        public event TRNTYPEChangeEventHandler TRNTYPEChanging {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.TRNTYPEChangingEvent = ((TRNTYPEChangeEventHandler)(global::System.Delegate.Combine(this.TRNTYPEChangingEvent, value)));
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.TRNTYPEChangingEvent = ((TRNTYPEChangeEventHandler)(global::System.Delegate.Remove(this.TRNTYPEChangingEvent, value)));
            }
        }
        
        public event TRNTYPEChangeEventHandler TRNTYPEChanged {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.TRNTYPEChangedEvent = ((TRNTYPEChangeEventHandler)(global::System.Delegate.Combine(this.TRNTYPEChangedEvent, value)));
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.TRNTYPEChangedEvent = ((TRNTYPEChangeEventHandler)(global::System.Delegate.Remove(this.TRNTYPEChangedEvent, value)));
            }
        }
        
        public event DTPOSTEDChangeEventHandler DTPOSTEDChanging {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.DTPOSTEDChangingEvent = ((DTPOSTEDChangeEventHandler)(global::System.Delegate.Combine(this.DTPOSTEDChangingEvent, value)));
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.DTPOSTEDChangingEvent = ((DTPOSTEDChangeEventHandler)(global::System.Delegate.Remove(this.DTPOSTEDChangingEvent, value)));
            }
        }
        
        public event DTPOSTEDChangeEventHandler DTPOSTEDChanged {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.DTPOSTEDChangedEvent = ((DTPOSTEDChangeEventHandler)(global::System.Delegate.Combine(this.DTPOSTEDChangedEvent, value)));
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.DTPOSTEDChangedEvent = ((DTPOSTEDChangeEventHandler)(global::System.Delegate.Remove(this.DTPOSTEDChangedEvent, value)));
            }
        }
        
        public event DTUSERChangeEventHandler DTUSERChanging {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.DTUSERChangingEvent = ((DTUSERChangeEventHandler)(global::System.Delegate.Combine(this.DTUSERChangingEvent, value)));
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.DTUSERChangingEvent = ((DTUSERChangeEventHandler)(global::System.Delegate.Remove(this.DTUSERChangingEvent, value)));
            }
        }
        
        public event DTUSERChangeEventHandler DTUSERChanged {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.DTUSERChangedEvent = ((DTUSERChangeEventHandler)(global::System.Delegate.Combine(this.DTUSERChangedEvent, value)));
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.DTUSERChangedEvent = ((DTUSERChangeEventHandler)(global::System.Delegate.Remove(this.DTUSERChangedEvent, value)));
            }
        }
        
        public event DTAVAILChangeEventHandler DTAVAILChanging {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.DTAVAILChangingEvent = ((DTAVAILChangeEventHandler)(global::System.Delegate.Combine(this.DTAVAILChangingEvent, value)));
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.DTAVAILChangingEvent = ((DTAVAILChangeEventHandler)(global::System.Delegate.Remove(this.DTAVAILChangingEvent, value)));
            }
        }
        
        public event DTAVAILChangeEventHandler DTAVAILChanged {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.DTAVAILChangedEvent = ((DTAVAILChangeEventHandler)(global::System.Delegate.Combine(this.DTAVAILChangedEvent, value)));
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.DTAVAILChangedEvent = ((DTAVAILChangeEventHandler)(global::System.Delegate.Remove(this.DTAVAILChangedEvent, value)));
            }
        }
        
        public event TRNAMTChangeEventHandler TRNAMTChanging {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.TRNAMTChangingEvent = ((TRNAMTChangeEventHandler)(global::System.Delegate.Combine(this.TRNAMTChangingEvent, value)));
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.TRNAMTChangingEvent = ((TRNAMTChangeEventHandler)(global::System.Delegate.Remove(this.TRNAMTChangingEvent, value)));
            }
        }
        
        public event TRNAMTChangeEventHandler TRNAMTChanged {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.TRNAMTChangedEvent = ((TRNAMTChangeEventHandler)(global::System.Delegate.Combine(this.TRNAMTChangedEvent, value)));
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.TRNAMTChangedEvent = ((TRNAMTChangeEventHandler)(global::System.Delegate.Remove(this.TRNAMTChangedEvent, value)));
            }
        }
        
        public event FITIDChangeEventHandler FITIDChanging {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.FITIDChangingEvent = ((FITIDChangeEventHandler)(global::System.Delegate.Combine(this.FITIDChangingEvent, value)));
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.FITIDChangingEvent = ((FITIDChangeEventHandler)(global::System.Delegate.Remove(this.FITIDChangingEvent, value)));
            }
        }
        
        public event FITIDChangeEventHandler FITIDChanged {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.FITIDChangedEvent = ((FITIDChangeEventHandler)(global::System.Delegate.Combine(this.FITIDChangedEvent, value)));
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.FITIDChangedEvent = ((FITIDChangeEventHandler)(global::System.Delegate.Remove(this.FITIDChangedEvent, value)));
            }
        }
        
        public event CHECKNUMChangeEventHandler CHECKNUMChanging {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.CHECKNUMChangingEvent = ((CHECKNUMChangeEventHandler)(global::System.Delegate.Combine(this.CHECKNUMChangingEvent, value)));
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.CHECKNUMChangingEvent = ((CHECKNUMChangeEventHandler)(global::System.Delegate.Remove(this.CHECKNUMChangingEvent, value)));
            }
        }
        
        public event CHECKNUMChangeEventHandler CHECKNUMChanged {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.CHECKNUMChangedEvent = ((CHECKNUMChangeEventHandler)(global::System.Delegate.Combine(this.CHECKNUMChangedEvent, value)));
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.CHECKNUMChangedEvent = ((CHECKNUMChangeEventHandler)(global::System.Delegate.Remove(this.CHECKNUMChangedEvent, value)));
            }
        }
        
        public event REFNUMChangeEventHandler REFNUMChanging {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.REFNUMChangingEvent = ((REFNUMChangeEventHandler)(global::System.Delegate.Combine(this.REFNUMChangingEvent, value)));
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.REFNUMChangingEvent = ((REFNUMChangeEventHandler)(global::System.Delegate.Remove(this.REFNUMChangingEvent, value)));
            }
        }
        
        public event REFNUMChangeEventHandler REFNUMChanged {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.REFNUMChangedEvent = ((REFNUMChangeEventHandler)(global::System.Delegate.Combine(this.REFNUMChangedEvent, value)));
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.REFNUMChangedEvent = ((REFNUMChangeEventHandler)(global::System.Delegate.Remove(this.REFNUMChangedEvent, value)));
            }
        }
        
        public event SICChangeEventHandler SICChanging {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.SICChangingEvent = ((SICChangeEventHandler)(global::System.Delegate.Combine(this.SICChangingEvent, value)));
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.SICChangingEvent = ((SICChangeEventHandler)(global::System.Delegate.Remove(this.SICChangingEvent, value)));
            }
        }
        
        public event SICChangeEventHandler SICChanged {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.SICChangedEvent = ((SICChangeEventHandler)(global::System.Delegate.Combine(this.SICChangedEvent, value)));
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.SICChangedEvent = ((SICChangeEventHandler)(global::System.Delegate.Remove(this.SICChangedEvent, value)));
            }
        }
        
        public event PAYEEIDChangeEventHandler PAYEEIDChanging {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.PAYEEIDChangingEvent = ((PAYEEIDChangeEventHandler)(global::System.Delegate.Combine(this.PAYEEIDChangingEvent, value)));
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.PAYEEIDChangingEvent = ((PAYEEIDChangeEventHandler)(global::System.Delegate.Remove(this.PAYEEIDChangingEvent, value)));
            }
        }
        
        public event PAYEEIDChangeEventHandler PAYEEIDChanged {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.PAYEEIDChangedEvent = ((PAYEEIDChangeEventHandler)(global::System.Delegate.Combine(this.PAYEEIDChangedEvent, value)));
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.PAYEEIDChangedEvent = ((PAYEEIDChangeEventHandler)(global::System.Delegate.Remove(this.PAYEEIDChangedEvent, value)));
            }
        }
        
        public event NAMEChangeEventHandler NAMEChanging {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.NAMEChangingEvent = ((NAMEChangeEventHandler)(global::System.Delegate.Combine(this.NAMEChangingEvent, value)));
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.NAMEChangingEvent = ((NAMEChangeEventHandler)(global::System.Delegate.Remove(this.NAMEChangingEvent, value)));
            }
        }
        
        public event NAMEChangeEventHandler NAMEChanged {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.NAMEChangedEvent = ((NAMEChangeEventHandler)(global::System.Delegate.Combine(this.NAMEChangedEvent, value)));
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.NAMEChangedEvent = ((NAMEChangeEventHandler)(global::System.Delegate.Remove(this.NAMEChangedEvent, value)));
            }
        }
        
        public event MEMOChangeEventHandler MEMOChanging {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.MEMOChangingEvent = ((MEMOChangeEventHandler)(global::System.Delegate.Combine(this.MEMOChangingEvent, value)));
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.MEMOChangingEvent = ((MEMOChangeEventHandler)(global::System.Delegate.Remove(this.MEMOChangingEvent, value)));
            }
        }
        
        public event MEMOChangeEventHandler MEMOChanged {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.MEMOChangedEvent = ((MEMOChangeEventHandler)(global::System.Delegate.Combine(this.MEMOChangedEvent, value)));
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.MEMOChangedEvent = ((MEMOChangeEventHandler)(global::System.Delegate.Remove(this.MEMOChangedEvent, value)));
            }
        }
        
        public delegate void STMTTRNRowChangeEventHandler(object sender, STMTTRNRowChangeEvent e);
        
        /// <summary>
        ///Represents the method that handles the <see cref="TRNTYPEChanging"/> event.
        ///</summary>
        public delegate void TRNTYPEChangeEventHandler(STMTTRNDataTable sender, TRNTYPEChangeEventArg e);
        
        /// <summary>
        ///Represents the method that handles the <see cref="DTPOSTEDChanging"/> event.
        ///</summary>
        public delegate void DTPOSTEDChangeEventHandler(STMTTRNDataTable sender, DTPOSTEDChangeEventArg e);
        
        /// <summary>
        ///Represents the method that handles the <see cref="DTUSERChanging"/> event.
        ///</summary>
        public delegate void DTUSERChangeEventHandler(STMTTRNDataTable sender, DTUSERChangeEventArg e);
        
        /// <summary>
        ///Represents the method that handles the <see cref="DTAVAILChanging"/> event.
        ///</summary>
        public delegate void DTAVAILChangeEventHandler(STMTTRNDataTable sender, DTAVAILChangeEventArg e);
        
        /// <summary>
        ///Represents the method that handles the <see cref="TRNAMTChanging"/> event.
        ///</summary>
        public delegate void TRNAMTChangeEventHandler(STMTTRNDataTable sender, TRNAMTChangeEventArg e);
        
        /// <summary>
        ///Represents the method that handles the <see cref="FITIDChanging"/> event.
        ///</summary>
        public delegate void FITIDChangeEventHandler(STMTTRNDataTable sender, FITIDChangeEventArg e);
        
        /// <summary>
        ///Represents the method that handles the <see cref="CHECKNUMChanging"/> event.
        ///</summary>
        public delegate void CHECKNUMChangeEventHandler(STMTTRNDataTable sender, CHECKNUMChangeEventArg e);
        
        /// <summary>
        ///Represents the method that handles the <see cref="REFNUMChanging"/> event.
        ///</summary>
        public delegate void REFNUMChangeEventHandler(STMTTRNDataTable sender, REFNUMChangeEventArg e);
        
        /// <summary>
        ///Represents the method that handles the <see cref="SICChanging"/> event.
        ///</summary>
        public delegate void SICChangeEventHandler(STMTTRNDataTable sender, SICChangeEventArg e);
        
        /// <summary>
        ///Represents the method that handles the <see cref="PAYEEIDChanging"/> event.
        ///</summary>
        public delegate void PAYEEIDChangeEventHandler(STMTTRNDataTable sender, PAYEEIDChangeEventArg e);
        
        /// <summary>
        ///Represents the method that handles the <see cref="NAMEChanging"/> event.
        ///</summary>
        public delegate void NAMEChangeEventHandler(STMTTRNDataTable sender, NAMEChangeEventArg e);
        
        /// <summary>
        ///Represents the method that handles the <see cref="MEMOChanging"/> event.
        ///</summary>
        public delegate void MEMOChangeEventHandler(STMTTRNDataTable sender, MEMOChangeEventArg e);

        public class TRNTYPEChangeEventArg : global::System.EventArgs {
            
            private global::System.Data.DataColumnChangeEventArgs eventArgs;
            
            public TRNTYPEChangeEventArg(global::System.Data.DataColumnChangeEventArgs eventArgs) {
                this.eventArgs = eventArgs;
            }

            public STMTTRNRow Row {
                get {
                    return ((STMTTRNRow)(this.eventArgs.Row));
                }
            }

            public global::System.Data.DataColumn TRNTYPEColumn {
                get {
                    return this.eventArgs.Column;
                }
            }

            public global::ZalveVex.Ofx.TransactionEnum ProposedValue {
                get {
                    return ((global::ZalveVex.Ofx.TransactionEnum)(this.eventArgs.ProposedValue));
                }
                set {
                    this.eventArgs.ProposedValue = value;
                }
            }
        }
        
        public class DTPOSTEDChangeEventArg : global::System.EventArgs {
            
            private global::System.Data.DataColumnChangeEventArgs eventArgs;
            
            public DTPOSTEDChangeEventArg(global::System.Data.DataColumnChangeEventArgs eventArgs) {
                this.eventArgs = eventArgs;
            }
            
            public STMTTRNRow Row {
                get {
                    return ((STMTTRNRow)(this.eventArgs.Row));
                }
            }
            
            public global::System.Data.DataColumn DTPOSTEDColumn {
                get {
                    return this.eventArgs.Column;
                }
            }
            
            public global::System.DateTime ProposedValue {
                get {
                    return ((global::System.DateTime)(this.eventArgs.ProposedValue));
                }
                set {
                    this.eventArgs.ProposedValue = value;
                }
            }
        }
        
        public class DTUSERChangeEventArg : global::System.EventArgs {
            
            private global::System.Data.DataColumnChangeEventArgs eventArgs;
            
            public DTUSERChangeEventArg(global::System.Data.DataColumnChangeEventArgs eventArgs) {
                this.eventArgs = eventArgs;
            }
            
            public STMTTRNRow Row {
                get {
                    return ((STMTTRNRow)(this.eventArgs.Row));
                }
            }
            
            public global::System.Data.DataColumn DTUSERColumn {
                get {
                    return this.eventArgs.Column;
                }
            }
            
            public global::System.DateTime ProposedValue {
                get {
                    return ((global::System.DateTime)(this.eventArgs.ProposedValue));
                }
                set {
                    this.eventArgs.ProposedValue = value;
                }
            }
        }
        
        public class DTAVAILChangeEventArg : global::System.EventArgs {
            
            private global::System.Data.DataColumnChangeEventArgs eventArgs;
            
            public DTAVAILChangeEventArg(global::System.Data.DataColumnChangeEventArgs eventArgs) {
                this.eventArgs = eventArgs;
            }
            
            public STMTTRNRow Row {
                get {
                    return ((STMTTRNRow)(this.eventArgs.Row));
                }
            }
            
            public global::System.Data.DataColumn DTAVAILColumn {
                get {
                    return this.eventArgs.Column;
                }
            }
            
            public global::System.DateTime ProposedValue {
                get {
                    return ((global::System.DateTime)(this.eventArgs.ProposedValue));
                }
                set {
                    this.eventArgs.ProposedValue = value;
                }
            }
        }
        
        public class TRNAMTChangeEventArg : global::System.EventArgs {
            
            private global::System.Data.DataColumnChangeEventArgs eventArgs;
            
            public TRNAMTChangeEventArg(global::System.Data.DataColumnChangeEventArgs eventArgs) {
                this.eventArgs = eventArgs;
            }
            
            public STMTTRNRow Row {
                get {
                    return ((STMTTRNRow)(this.eventArgs.Row));
                }
            }
            
            public global::System.Data.DataColumn TRNAMTColumn {
                get {
                    return this.eventArgs.Column;
                }
            }
            
            public double ProposedValue {
                get {
                    return ((double)(this.eventArgs.ProposedValue));
                }
                set {
                    this.eventArgs.ProposedValue = value;
                }
            }
        }
        
        public class FITIDChangeEventArg : global::System.EventArgs {
            
            private global::System.Data.DataColumnChangeEventArgs eventArgs;
            
            public FITIDChangeEventArg(global::System.Data.DataColumnChangeEventArgs eventArgs) {
                this.eventArgs = eventArgs;
            }
            
            public STMTTRNRow Row {
                get {
                    return ((STMTTRNRow)(this.eventArgs.Row));
                }
            }
            
            public global::System.Data.DataColumn FITIDColumn {
                get {
                    return this.eventArgs.Column;
                }
            }
            
            public string ProposedValue {
                get {
                    return ((string)(this.eventArgs.ProposedValue));
                }
                set {
                    this.eventArgs.ProposedValue = value;
                }
            }
        }
        
        public class CHECKNUMChangeEventArg : global::System.EventArgs {
            
            private global::System.Data.DataColumnChangeEventArgs eventArgs;
            
            public CHECKNUMChangeEventArg(global::System.Data.DataColumnChangeEventArgs eventArgs) {
                this.eventArgs = eventArgs;
            }
            
            public STMTTRNRow Row {
                get {
                    return ((STMTTRNRow)(this.eventArgs.Row));
                }
            }
            
            public global::System.Data.DataColumn CHECKNUMColumn {
                get {
                    return this.eventArgs.Column;
                }
            }
            
            public string ProposedValue {
                get {
                    return ((string)(this.eventArgs.ProposedValue));
                }
                set {
                    this.eventArgs.ProposedValue = value;
                }
            }
        }
        
        public class REFNUMChangeEventArg : global::System.EventArgs {
            
            private global::System.Data.DataColumnChangeEventArgs eventArgs;
            
            public REFNUMChangeEventArg(global::System.Data.DataColumnChangeEventArgs eventArgs) {
                this.eventArgs = eventArgs;
            }
            
            public STMTTRNRow Row {
                get {
                    return ((STMTTRNRow)(this.eventArgs.Row));
                }
            }
            
            public global::System.Data.DataColumn REFNUMColumn {
                get {
                    return this.eventArgs.Column;
                }
            }
            
            public string ProposedValue {
                get {
                    return ((string)(this.eventArgs.ProposedValue));
                }
                set {
                    this.eventArgs.ProposedValue = value;
                }
            }
        }
        
        public class SICChangeEventArg : global::System.EventArgs {
            
            private global::System.Data.DataColumnChangeEventArgs eventArgs;
            
            public SICChangeEventArg(global::System.Data.DataColumnChangeEventArgs eventArgs) {
                this.eventArgs = eventArgs;
            }
            
            public STMTTRNRow Row {
                get {
                    return ((STMTTRNRow)(this.eventArgs.Row));
                }
            }
            
            public global::System.Data.DataColumn SICColumn {
                get {
                    return this.eventArgs.Column;
                }
            }
            
            public string ProposedValue {
                get {
                    return ((string)(this.eventArgs.ProposedValue));
                }
                set {
                    this.eventArgs.ProposedValue = value;
                }
            }
        }
        
        public class PAYEEIDChangeEventArg : global::System.EventArgs {
            
            private global::System.Data.DataColumnChangeEventArgs eventArgs;
            
            public PAYEEIDChangeEventArg(global::System.Data.DataColumnChangeEventArgs eventArgs) {
                this.eventArgs = eventArgs;
            }
            
            public STMTTRNRow Row {
                get {
                    return ((STMTTRNRow)(this.eventArgs.Row));
                }
            }
            
            public global::System.Data.DataColumn PAYEEIDColumn {
                get {
                    return this.eventArgs.Column;
                }
            }
            
            public string ProposedValue {
                get {
                    return ((string)(this.eventArgs.ProposedValue));
                }
                set {
                    this.eventArgs.ProposedValue = value;
                }
            }
        }
        
        public class NAMEChangeEventArg : global::System.EventArgs {
            
            private global::System.Data.DataColumnChangeEventArgs eventArgs;
            
            public NAMEChangeEventArg(global::System.Data.DataColumnChangeEventArgs eventArgs) {
                this.eventArgs = eventArgs;
            }
            
            public STMTTRNRow Row {
                get {
                    return ((STMTTRNRow)(this.eventArgs.Row));
                }
            }
            
            public global::System.Data.DataColumn NAMEColumn {
                get {
                    return this.eventArgs.Column;
                }
            }
            
            public string ProposedValue {
                get {
                    return ((string)(this.eventArgs.ProposedValue));
                }
                set {
                    this.eventArgs.ProposedValue = value;
                }
            }
        }
        
        public class MEMOChangeEventArg : global::System.EventArgs {
            
            private global::System.Data.DataColumnChangeEventArgs eventArgs;
            
            public MEMOChangeEventArg(global::System.Data.DataColumnChangeEventArgs eventArgs) {
                this.eventArgs = eventArgs;
            }
            
            public STMTTRNRow Row {
                get {
                    return ((STMTTRNRow)(this.eventArgs.Row));
                }
            }
            
            public global::System.Data.DataColumn MEMOColumn {
                get {
                    return this.eventArgs.Column;
                }
            }
            
            public string ProposedValue {
                get {
                    return ((string)(this.eventArgs.ProposedValue));
                }
                set {
                    this.eventArgs.ProposedValue = value;
                }
            }
        }
    }
}
