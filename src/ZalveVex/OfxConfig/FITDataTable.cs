/*
 * Defines a strongly typed DataTable named FIT with three string columns, FITID, CHECKNUM and
 * TRNTYPE, whose rows are FITRow objects exposing those columns as properties. The table overrides
 * DataTable's row and column notification methods. After the base class raises its own events, it
 * raises typed ones. Row events carry a FITRowChangeEvent. Column changes are routed by column
 * name to per-column events whose arguments wrap the original DataColumnChangeEventArgs. Setting
 * SuspendValidation turns off only the per-column events. FITRow reaches its cells through the
 * column fields set in InitClass or InitVars, so those fields must be set before rows are read or
 * written.
 */
namespace ZalveVex.OfxConfig {
    using System;
    
    
    /// <summary>
    /// Enumeration, Count and the indexer all work on the underlying Rows collection.
    /// </summary>
    [Serializable()]
    public class FITDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
        
        private global::System.Data.DataColumn columnFITID;

        private global::System.Data.DataColumn columnCHECKNUM;

        private global::System.Data.DataColumn columnTRNTYPE;
        
        /// <summary>
        /// When true, OnColumnChanging and OnColumnChanged return before raising per-column events;
        /// DataTable's own ColumnChanging and ColumnChanged still fire, and row events are
        /// unaffected.
        /// </summary>
        private bool m_suspendValidation = false;

        /// <summary>
        /// Raised before a FITID cell is stored; a handler can replace the incoming value through
        /// ProposedValue.
        /// </summary>
        public event FITIDChangeEventHandler FITIDChanging;

        public event FITIDChangeEventHandler FITIDChanged;
        
        public event CHECKNUMChangeEventHandler CHECKNUMChanging;

        public event CHECKNUMChangeEventHandler CHECKNUMChanged;
        
        public event TRNTYPEChangeEventHandler TRNTYPEChanging;

        public event TRNTYPEChangeEventHandler TRNTYPEChanged;

        /// <summary>
        /// Row events fire after the base class has raised its own event of the same kind, with the
        /// row already cast to FITRow.
        /// </summary>
        public event FITRowChangeEventHandler FITRowChanged;

        public event FITRowChangeEventHandler FITRowChanging;

        public event FITRowChangeEventHandler FITRowDeleted;

        public event FITRowChangeEventHandler FITRowDeleting;

        /// <summary>
        /// BeginInit and EndInit bracket the column setup done by InitClass.
        /// </summary>
        public FITDataTable() {
            this.TableName = "FIT";
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }
        
        /// <summary>
        /// Copies from another table its case sensitivity, locale and namespace only where they
        /// differ from its DataSet's, then its prefix and minimum capacity. The source must belong
        /// to a DataSet, since its DataSet is read. The locale check compares culture names. This
        /// constructor adds no columns and sets no column fields.
        /// </summary>
        internal FITDataTable(global::System.Data.DataTable table) {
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

        /// <summary>
        /// Returns the Rows enumerator, so items come back typed as object; they are FITRow
        /// instances because rows are built by NewRowFromBuilder.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator() {
            return this.Rows.GetEnumerator();
        }
        
        internal global::System.Data.DataColumn FITIDColumn {
            get {
                return this.columnFITID;
            }
        }
        
        internal global::System.Data.DataColumn CHECKNUMColumn {
            get {
                return this.columnCHECKNUM;
            }
        }
        
        internal global::System.Data.DataColumn TRNTYPEColumn {
            get {
                return this.columnTRNTYPE;
            }
        }
        
        public int Count {
            get {
                return this.Rows.Count;
            }
        }
        
        /// <summary>
        /// The cast holds for rows of this table; an index outside 0 to Count-1 throws from Rows.
        /// </summary>
        public FITRow this[int index] {
            get {
                return ((FITRow)(this.Rows[index]));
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
        
        /// <summary>
        /// Rebinds the column fields by name to columns already in Columns, for a table whose
        /// columns were added some other way. A missing column leaves its field null, and FITRow
        /// access to that column then fails.
        /// </summary>
        internal void InitVars() {
            this.columnFITID = base.Columns["FITID"];
            this.columnCHECKNUM = base.Columns["CHECKNUM"];
            this.columnTRNTYPE = base.Columns["TRNTYPE"];
        }
        
        /// <summary>
        /// Creates the three string columns, mapped as XML elements, and stores naming metadata in
        /// their ExtendedProperties and the table's. ExtendedProperties is a PropertyCollection,
        /// which derives from Hashtable, hence the casts. Hashtable.Add throws on a repeated key,
        /// so this may run only once per instance, as in the public constructor.
        /// </summary>
        private void InitClass() {
            this.columnFITID = new global::System.Data.DataColumn("FITID", typeof(string), null, global::System.Data.MappingType.Element);
            ((global::System.Collections.Hashtable)(this.columnFITID.ExtendedProperties)).Add("Generator_ChangedEventName", "FITIDChanged");
            ((global::System.Collections.Hashtable)(this.columnFITID.ExtendedProperties)).Add("Generator_ChangingEventName", "FITIDChanging");
            ((global::System.Collections.Hashtable)(this.columnFITID.ExtendedProperties)).Add("Generator_ColumnPropNameInRow", "FITID");
            ((global::System.Collections.Hashtable)(this.columnFITID.ExtendedProperties)).Add("Generator_ColumnPropNameInTable", "FITIDColumn");
            ((global::System.Collections.Hashtable)(this.columnFITID.ExtendedProperties)).Add("Generator_ColumnVarNameInTable", "columnFITID");
            ((global::System.Collections.Hashtable)(this.columnFITID.ExtendedProperties)).Add("Generator_DelegateName", "FITIDChangeEventHandler");
            ((global::System.Collections.Hashtable)(this.columnFITID.ExtendedProperties)).Add("Generator_EventArgName", "FITIDChangeEventArg");
            // The field is assigned before the column is added, so FITIDColumn is ready as soon as
            // InitClass returns.
            base.Columns.Add(this.columnFITID);
            this.columnCHECKNUM = new global::System.Data.DataColumn("CHECKNUM", typeof(string), null, global::System.Data.MappingType.Element);
            ((global::System.Collections.Hashtable)(this.columnCHECKNUM.ExtendedProperties)).Add("Generator_ChangedEventName", "CHECKNUMChanged");
            ((global::System.Collections.Hashtable)(this.columnCHECKNUM.ExtendedProperties)).Add("Generator_ChangingEventName", "CHECKNUMChanging");
            ((global::System.Collections.Hashtable)(this.columnCHECKNUM.ExtendedProperties)).Add("Generator_ColumnPropNameInRow", "CHECKNUM");
            ((global::System.Collections.Hashtable)(this.columnCHECKNUM.ExtendedProperties)).Add("Generator_ColumnPropNameInTable", "CHECKNUMColumn");
            ((global::System.Collections.Hashtable)(this.columnCHECKNUM.ExtendedProperties)).Add("Generator_ColumnVarNameInTable", "columnCHECKNUM");
            ((global::System.Collections.Hashtable)(this.columnCHECKNUM.ExtendedProperties)).Add("Generator_DelegateName", "CHECKNUMChangeEventHandler");
            ((global::System.Collections.Hashtable)(this.columnCHECKNUM.ExtendedProperties)).Add("Generator_EventArgName", "CHECKNUMChangeEventArg");
            base.Columns.Add(this.columnCHECKNUM);
            this.columnTRNTYPE = new global::System.Data.DataColumn("TRNTYPE", typeof(string), null, global::System.Data.MappingType.Element);
            ((global::System.Collections.Hashtable)(this.columnTRNTYPE.ExtendedProperties)).Add("Generator_ChangedEventName", "TRNTYPEChanged");
            ((global::System.Collections.Hashtable)(this.columnTRNTYPE.ExtendedProperties)).Add("Generator_ChangingEventName", "TRNTYPEChanging");
            ((global::System.Collections.Hashtable)(this.columnTRNTYPE.ExtendedProperties)).Add("Generator_ColumnPropNameInRow", "TRNTYPE");
            ((global::System.Collections.Hashtable)(this.columnTRNTYPE.ExtendedProperties)).Add("Generator_ColumnPropNameInTable", "TRNTYPEColumn");
            ((global::System.Collections.Hashtable)(this.columnTRNTYPE.ExtendedProperties)).Add("Generator_ColumnVarNameInTable", "columnTRNTYPE");
            ((global::System.Collections.Hashtable)(this.columnTRNTYPE.ExtendedProperties)).Add("Generator_DelegateName", "TRNTYPEChangeEventHandler");
            ((global::System.Collections.Hashtable)(this.columnTRNTYPE.ExtendedProperties)).Add("Generator_EventArgName", "TRNTYPEChangeEventArg");
            base.Columns.Add(this.columnTRNTYPE);
            ((global::System.Collections.Hashtable)(this.ExtendedProperties)).Add("Generator_RowClassName", "FITRow");
            ((global::System.Collections.Hashtable)(this.ExtendedProperties)).Add("Generator_RowEvArgName", "FITRowChangeEvent");
            ((global::System.Collections.Hashtable)(this.ExtendedProperties)).Add("Generator_RowEvHandlerName", "FITRowChangeEventHandler");
            ((global::System.Collections.Hashtable)(this.ExtendedProperties)).Add("Generator_SuspendValidationPropName", "SuspendValidation");
            ((global::System.Collections.Hashtable)(this.ExtendedProperties)).Add("Generator_SuspendValidationVarName", "m_suspendValidation");
            ((global::System.Collections.Hashtable)(this.ExtendedProperties)).Add("Generator_TableClassName", "FITDataTable");
            ((global::System.Collections.Hashtable)(this.ExtendedProperties)).Add("Generator_TablePropName", "FIT");
            ((global::System.Collections.Hashtable)(this.ExtendedProperties)).Add("Generator_TableVarName", "tableFIT");
        }
        
        /// <summary>
        /// The cast holds because NewRowFromBuilder builds FITRow; the row stays detached until
        /// added to Rows.
        /// </summary>
        public FITRow NewFITRow() {
            return ((FITRow)(this.NewRow()));
        }
        
        /// <summary>
        /// DataTable calls this to build its rows, so rows created through NewRow are FITRow and
        /// carry the table's column fields.
        /// </summary>
        protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
            return new FITRow(builder);
        }
        
        /// <summary>
        /// Reports FITRow as the row type, matching what NewRowFromBuilder builds.
        /// </summary>
        protected override global::System.Type GetRowType() {
            return typeof(FITRow);
        }

        /// <summary>
        /// The base call runs first, so DataTable's RowChanged handlers see the change before
        /// FITRowChanged handlers do.
        /// </summary>
        protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
            base.OnRowChanged(e);
            if ((this.FITRowChanged != null)) {
                this.FITRowChanged(this, new FITRowChangeEvent(((FITRow)(e.Row)), e.Action));
            }
        }
        
        /// <summary>
        /// Same ordering as OnRowChanged: the base RowChanging event fires before FITRowChanging.
        /// </summary>
        protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
            base.OnRowChanging(e);
            if ((this.FITRowChanging != null)) {
                this.FITRowChanging(this, new FITRowChangeEvent(((FITRow)(e.Row)), e.Action));
            }
        }
        
        /// <summary>
        /// The row passed to FITRowDeleted is already deleted, so its current values can no longer
        /// be read.
        /// </summary>
        protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
            base.OnRowDeleted(e);
            if ((this.FITRowDeleted != null)) {
                this.FITRowDeleted(this, new FITRowChangeEvent(((FITRow)(e.Row)), e.Action));
            }
        }
        
        protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
            base.OnRowDeleting(e);
            if ((this.FITRowDeleting != null)) {
                this.FITRowDeleting(this, new FITRowChangeEvent(((FITRow)(e.Row)), e.Action));
            }
        }
        
        /// <summary>
        /// The base call raises ColumnChanging first. Dispatch compares column names exactly, and
        /// other columns raise nothing extra. A handler can alter the value about to be stored by
        /// setting ProposedValue, which writes through to the wrapped args.
        /// </summary>
        protected override void OnColumnChanging(global::System.Data.DataColumnChangeEventArgs e) {
            base.OnColumnChanging(e);
            if ((this.m_suspendValidation == true)) {
                return;
            }
            if ((e.Column.ColumnName == "FITID")) {
                if ((this.FITIDChanging != null)) {
                    this.FITIDChanging(this, new FITIDChangeEventArg(e));
                }
            }
            else if ((e.Column.ColumnName == "CHECKNUM")) {
                if ((this.CHECKNUMChanging != null)) {
                    this.CHECKNUMChanging(this, new CHECKNUMChangeEventArg(e));
                }
            }
            else if ((e.Column.ColumnName == "TRNTYPE")) {
                if ((this.TRNTYPEChanging != null)) {
                    this.TRNTYPEChanging(this, new TRNTYPEChangeEventArg(e));
                }
            }
        }

        /// <summary>
        /// Mirrors OnColumnChanging, but fires after the new value has been stored.
        /// </summary>
        protected override void OnColumnChanged(global::System.Data.DataColumnChangeEventArgs e) {
            base.OnColumnChanged(e);
            if ((this.m_suspendValidation == true)) {
                return;
            }
            if ((e.Column.ColumnName == "FITID")) {
                if ((this.FITIDChanged != null)) {
                    this.FITIDChanged(this, new FITIDChangeEventArg(e));
                }
            }
            else if ((e.Column.ColumnName == "CHECKNUM")) {
                if ((this.CHECKNUMChanged != null)) {
                    this.CHECKNUMChanged(this, new CHECKNUMChangeEventArg(e));
                }
            }
            else if ((e.Column.ColumnName == "TRNTYPE")) {
                if ((this.TRNTYPEChanged != null)) {
                    this.TRNTYPEChanged(this, new TRNTYPEChangeEventArg(e));
                }
            }
        }
        
        /// <summary>
        /// Column delegates pass the table itself as sender, while FITRowChangeEventHandler takes
        /// object.
        /// </summary>
        public delegate void FITIDChangeEventHandler(FITDataTable sender, FITIDChangeEventArg e);
        
        public delegate void CHECKNUMChangeEventHandler(FITDataTable sender, CHECKNUMChangeEventArg e);
        
        public delegate void TRNTYPEChangeEventHandler(FITDataTable sender, TRNTYPEChangeEventArg e);
        
        public delegate void FITRowChangeEventHandler(object sender, FITRowChangeEvent e);

        /// <summary>
        /// Wraps the base argument instead of copying it, so Row, the column and ProposedValue all
        /// read and write the live args.
        /// </summary>
        public class FITIDChangeEventArg : global::System.EventArgs {
            
            private global::System.Data.DataColumnChangeEventArgs evArgs;
            
            public FITIDChangeEventArg(global::System.Data.DataColumnChangeEventArgs args) {
                this.evArgs = args;
            }
            
            public FITRow Row {
                get {
                    return ((FITRow)(this.evArgs.Row));
                }
            }
            
            public global::System.Data.DataColumn FITIDColumn {
                get {
                    return this.evArgs.Column;
                }
            }
            
            /// <summary>
            /// Casting a DBNull proposed value to string throws InvalidCastException; setting it
            /// during a Changing event replaces the value about to be stored.
            /// </summary>
            public string ProposedValue {
                get {
                    return ((string)(this.evArgs.ProposedValue));
                }
                set {
                    this.evArgs.ProposedValue = value;
                }
            }
        }
        
        /// <summary>
        /// Same wrapping as FITIDChangeEventArg, used for CHECKNUM events.
        /// </summary>
        public class CHECKNUMChangeEventArg : global::System.EventArgs {
            
            private global::System.Data.DataColumnChangeEventArgs evArgs;
            
            public CHECKNUMChangeEventArg(global::System.Data.DataColumnChangeEventArgs args) {
                this.evArgs = args;
            }
            
            public FITRow Row {
                get {
                    return ((FITRow)(this.evArgs.Row));
                }
            }
            
            public global::System.Data.DataColumn CHECKNUMColumn {
                get {
                    return this.evArgs.Column;
                }
            }
            
            public string ProposedValue {
                get {
                    return ((string)(this.evArgs.ProposedValue));
                }
                set {
                    this.evArgs.ProposedValue = value;
                }
            }
        }
        
        /// <summary>
        /// Same wrapping as FITIDChangeEventArg, used for TRNTYPE events.
        /// </summary>
        public class TRNTYPEChangeEventArg : global::System.EventArgs {
            
            private global::System.Data.DataColumnChangeEventArgs evArgs;
            
            public TRNTYPEChangeEventArg(global::System.Data.DataColumnChangeEventArgs args) {
                this.evArgs = args;
            }
            
            public FITRow Row {
                get {
                    return ((FITRow)(this.evArgs.Row));
                }
            }
            
            public global::System.Data.DataColumn TRNTYPEColumn {
                get {
                    return this.evArgs.Column;
                }
            }
            
            public string ProposedValue {
                get {
                    return ((string)(this.evArgs.ProposedValue));
                }
                set {
                    this.evArgs.ProposedValue = value;
                }
            }
        }
    }

    /// <summary>
    /// Row type of FITDataTable, created by the table through NewRowFromBuilder rather than by
    /// callers.
    /// </summary>
    public class FITRow : global::System.Data.DataRow {
        
        private FITDataTable tableFIT;
        
        internal FITRow(global::System.Data.DataRowBuilder rb) : 
                base(rb) {
            // Caches the owning table so each property reaches its column field directly; the cast
            // holds because only FITDataTable builds these rows.
            this.tableFIT = ((FITDataTable)(this.Table));
        }
        
        /// <summary>
        /// A DBNull cell fails the string cast, and the getter rethrows the error as
        /// StrongTypingException. Example: after SetFITIDNull, IsFITIDNull returns true and reading
        /// FITID throws, so check IsFITIDNull first.
        /// </summary>
        public string FITID {
            get {
                try {
                    return ((string)(this[this.tableFIT.FITIDColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("StrongTyping_CannotAccessDBNull", e);
                }
            }
            set {
                this[this.tableFIT.FITIDColumn] = value;
            }
        }
        
        /// <summary>
        /// Same DBNull rule as FITID; check IsCHECKNUMNull before reading.
        /// </summary>
        public string CHECKNUM {
            get {
                try {
                    return ((string)(this[this.tableFIT.CHECKNUMColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("StrongTyping_CannotAccessDBNull", e);
                }
            }
            set {
                this[this.tableFIT.CHECKNUMColumn] = value;
            }
        }
        
        /// <summary>
        /// Same DBNull rule as FITID; check IsTRNTYPENull before reading.
        /// </summary>
        public string TRNTYPE {
            get {
                try {
                    return ((string)(this[this.tableFIT.TRNTYPEColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("StrongTyping_CannotAccessDBNull", e);
                }
            }
            set {
                this[this.tableFIT.TRNTYPEColumn] = value;
            }
        }
        
        public bool IsFITIDNull() {
            return this.IsNull(this.tableFIT.FITIDColumn);
        }
        
        /// <summary>
        /// Writes DBNull, the value IsFITIDNull tests for; this also raises the column events
        /// unless validation is suspended.
        /// </summary>
        public void SetFITIDNull() {
            this[this.tableFIT.FITIDColumn] = global::System.Convert.DBNull;
        }
        
        public bool IsCHECKNUMNull() {
            return this.IsNull(this.tableFIT.CHECKNUMColumn);
        }
        
        public void SetCHECKNUMNull() {
            this[this.tableFIT.CHECKNUMColumn] = global::System.Convert.DBNull;
        }
        
        public bool IsTRNTYPENull() {
            return this.IsNull(this.tableFIT.TRNTYPEColumn);
        }
        
        public void SetTRNTYPENull() {
            this[this.tableFIT.TRNTYPEColumn] = global::System.Convert.DBNull;
        }
    }

    /// <summary>
    /// Argument for the four FIT row events, holding the row and the DataRowAction taken from the
    /// base event when it was raised.
    /// </summary>
    public class FITRowChangeEvent : global::System.EventArgs {
        
        private FITRow eventRow;

        private global::System.Data.DataRowAction eventAction;
        
        public FITRowChangeEvent(FITRow row, global::System.Data.DataRowAction action) {
            this.eventRow = row;
            this.eventAction = action;
        }
        
        public FITRow Row {
            get {
                return this.eventRow;
            }
        }
        
        public global::System.Data.DataRowAction Action {
            get {
                return this.eventAction;
            }
        }
    }

}
