/*
 * Defines a typed DataSet with one GetTitle table whose rows are keyed by a unique integer ID and
 * carry an optional string Title. It is built the same way as the customer set: both constructors
 * call InitClass to build the table, the row factory makes every row a GetTitleRow, and the four
 * row events are raised again as typed events. Unlike the customer table, ID is the primary key,
 * which enables FindByID and rejects duplicate IDs. Title may hold DBNull, so the row offers
 * IsTitleNull and SetTitleNull, and its getter turns the null case into a StrongTypingException.
 */
namespace CymeVel {
    using System;

    [Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TitleSet : System.Data.DataSet {
        private GetTitleDataTable tableGetTitle;

        public TitleSet() {
            InitClass();
        }

        /// <summary>
        /// InitClass runs before GetSerializationData so the GetTitle table, its columns and its
        /// primary key exist to receive the serialized data.
        /// </summary>
        private TitleSet(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
            InitClass();
            this.GetSerializationData(info, context);
        }

        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [System.ComponentModel.BrowsableAttribute(false)]
        public GetTitleDataTable GetTitle {
            get {
                return this.tableGetTitle;
            }
        }

        /// <summary>
        /// False here, in ShouldSerializeRelations and in ShouldSerializeGetTitle keeps these out
        /// of property serialization; the table always comes from InitClass.
        /// </summary>
        protected override bool ShouldSerializeTables() {
            return false;
        }
        
        protected override bool ShouldSerializeRelations() {
            return false;
        }

        protected override void ReadXmlSerializable(System.Xml.XmlReader reader) {
            // Any inline schema is ignored and the data is read into the existing GetTitle
            // columns; values that match no existing column are discarded.
            this.ReadXml(reader, System.Data.XmlReadMode.IgnoreSchema);
        }

        protected override System.Xml.Schema.XmlSchema GetSchemaSerializable() {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            this.WriteXmlSchema(new System.Xml.XmlTextWriter(stream, null));
            // Reset to the start so XmlSchema.Read parses the schema just written instead of an
            // empty remainder.
            stream.Position = 0;
            return System.Xml.Schema.XmlSchema.Read(new System.Xml.XmlTextReader(stream), null);
        }
        
        private void InitClass() {
            this.DataSetName = "TitleSet";
            this.Namespace = "http://www.tempuri.org/TitleSet.xsd";
            this.tableGetTitle = new GetTitleDataTable();
            this.Tables.Add(this.tableGetTitle);
        }

        private bool ShouldSerializeGetTitle() {
            return false;
        }

        public delegate void GetTitleRowChangeEventHandler(object sender, GetTitleRowChangeEvent e);

        public class GetTitleDataTable : System.Data.DataTable, System.Collections.IEnumerable {
            private System.Data.DataColumn columnID;
            
            private System.Data.DataColumn columnTitle;
            
            internal GetTitleDataTable() : 
                    base("GetTitle") {
                this.InitClass();
            }

            [System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            internal System.Data.DataColumn IDColumn {
                get {
                    return this.columnID;
                }
            }
            
            internal System.Data.DataColumn TitleColumn {
                get {
                    return this.columnTitle;
                }
            }

            public GetTitleRow this[int index] {
                get {
                    return ((GetTitleRow)(this.Rows[index]));
                }
            }
            
            public event GetTitleRowChangeEventHandler GetTitleRowChanged;
            
            public event GetTitleRowChangeEventHandler GetTitleRowChanging;
            
            public event GetTitleRowChangeEventHandler GetTitleRowDeleted;
            
            public event GetTitleRowChangeEventHandler GetTitleRowDeleting;

            public void AddGetTitleRow(GetTitleRow row) {
                this.Rows.Add(row);
            }

            /// <summary>
            /// ItemArray order, ID then Title, must match the column order in InitClass. Because ID
            /// is the primary key, a duplicate ID makes Rows.Add throw a ConstraintException; for
            /// example, adding ID 5 twice fails on the second call.
            /// </summary>
            public GetTitleRow AddGetTitleRow(int ID, string Title) {
                GetTitleRow rowGetTitleRow = ((GetTitleRow)(this.NewRow()));
                rowGetTitleRow.ItemArray = new object[] {
                        ID,
                        Title};
                this.Rows.Add(rowGetTitleRow);
                return rowGetTitleRow;
            }
            
            /// <summary>
            /// Looks the row up through the primary-key index set in InitClass and returns null
            /// when no row has that ID.
            /// </summary>
            public GetTitleRow FindByID(int ID) {
                return ((GetTitleRow)(this.Rows.Find(new object[] {
                            ID})));
            }

            public System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            private void InitClass() {
                this.columnID = new System.Data.DataColumn("ID", typeof(int), "", System.Data.MappingType.Element);
                base.Columns.Add(this.columnID);
                this.columnID.AllowDBNull = false;
                // Unique and the primary key set below both enforce one row per ID; the primary
                // key also forbids null and is what Rows.Find searches.
                this.columnID.Unique = true;
                // Title keeps the default AllowDBNull of true, so a row may lack a title.
                this.columnTitle = new System.Data.DataColumn("Title", typeof(string), "", System.Data.MappingType.Element);
                base.Columns.Add(this.columnTitle);
                System.Data.DataColumn[] pkColumns = new System.Data.DataColumn[1];
                pkColumns[0] = this.columnID;
                this.PrimaryKey = pkColumns;
            }

            public GetTitleRow NewGetTitleRow() {
                return ((GetTitleRow)(this.NewRow()));
            }
            
            protected override System.Data.DataRow NewRowFromBuilder(System.Data.DataRowBuilder builder) {
                // NewRow goes through this factory, so every row in the table is a GetTitleRow and
                // the casts in the indexer, FindByID and the event raisers succeed.
                return new GetTitleRow(builder);
            }
            
            protected override System.Type GetRowType() {
                return typeof(GetTitleRow);
            }

            protected override void OnRowChanged(System.Data.DataRowChangeEventArgs e) {
                // Base handlers run before the typed event, which fires only when it has a
                // subscriber; the changing, deleted and deleting overrides use the same order.
                base.OnRowChanged(e);
                if ((this.GetTitleRowChanged != null)) {
                    this.GetTitleRowChanged(this, new GetTitleRowChangeEvent(((GetTitleRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowChanging(System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.GetTitleRowChanging != null)) {
                    this.GetTitleRowChanging(this, new GetTitleRowChangeEvent(((GetTitleRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleted(System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.GetTitleRowDeleted != null)) {
                    this.GetTitleRowDeleted(this, new GetTitleRowChangeEvent(((GetTitleRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleting(System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.GetTitleRowDeleting != null)) {
                    this.GetTitleRowDeleting(this, new GetTitleRowChangeEvent(((GetTitleRow)(e.Row)), e.Action));
                }
            }

            public void RemoveGetTitleRow(GetTitleRow row) {
                // Remove deletes the row and accepts the change at once, detaching it instead of
                // leaving it marked as deleted.
                this.Rows.Remove(row);
            }
        }

        public class GetTitleRow : System.Data.DataRow {
            private GetTitleDataTable tableGetTitle;

            internal GetTitleRow(System.Data.DataRowBuilder rb) : 
                    base(rb) {
                // Keeps the owning table so the accessors can reach its column objects.
                this.tableGetTitle = ((GetTitleDataTable)(this.Table));
            }

            public int ID {
                get {
                    return ((int)(this[this.tableGetTitle.IDColumn]));
                }
                set {
                    this[this.tableGetTitle.IDColumn] = value;
                }
            }
            
            public string Title {
                get {
                    // A DBNull title fails the string cast, and the InvalidCastException is
                    // rethrown as a StrongTypingException with the original as its inner
                    // exception; call IsTitleNull first to avoid it.
                    try {
                        return ((string)(this[this.tableGetTitle.TitleColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new System.Data.StrongTypingException("値は DBNull であるため、取得できません。", e);
                    }
                }
                set {
                    this[this.tableGetTitle.TitleColumn] = value;
                }
            }

            public bool IsTitleNull() {
                return this.IsNull(this.tableGetTitle.TitleColumn);
            }

            public void SetTitleNull() {
                // Stores DBNull, after which IsTitleNull returns true and the Title getter throws.
                this[this.tableGetTitle.TitleColumn] = System.Convert.DBNull;
            }
        }

        public class GetTitleRowChangeEvent : System.EventArgs {
            private GetTitleRow eventRow;
            private System.Data.DataRowAction eventAction;

            public GetTitleRowChangeEvent(GetTitleRow row, System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }

            public GetTitleRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            public System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
    }
}
