/*
 * Defines a typed DataSet holding one customer table whose rows carry a required integer ID and a
 * required string Name. Both constructors call InitClass to create the table. The table's row
 * factory makes every row a customerRow, so the typed indexer, the add methods and the events can
 * cast rows without checks. The four standard row events are raised again as typed events that
 * carry a customerRowChangeEvent. Schema and data go through the DataSet's own XML serialization,
 * and the table is rebuilt on construction rather than persisted as a property.
 */
namespace CymeVel {
    using System;

    [Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CustomerSet : System.Data.DataSet {
        private customerDataTable tablecustomer;

        public CustomerSet() {
            InitClass();
        }

        /// <summary>
        /// Deserialization path: InitClass must run first so the typed customer table and its
        /// columns exist before GetSerializationData loads the serialized content into them.
        /// </summary>
        private CustomerSet(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
            InitClass();
            this.GetSerializationData(info, context);
        }

        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [System.ComponentModel.BrowsableAttribute(false)]
        public customerDataTable customer {
            get {
                return this.tablecustomer;
            }
        }

        /// <summary>
        /// Returning false here, in ShouldSerializeRelations and in ShouldSerializecustomer keeps
        /// these collections out of property serialization, because InitClass recreates the table
        /// whenever an instance is built.
        /// </summary>
        protected override bool ShouldSerializeTables() {
            return false;
        }
        
        protected override bool ShouldSerializeRelations() {
            return false;
        }

        /// <summary>
        /// IgnoreSchema skips any inline schema and loads the data into the columns InitClass
        /// already made; per ReadXml, data that fits no existing column is dropped.
        /// </summary>
        protected override void ReadXmlSerializable(System.Xml.XmlReader reader) {
            this.ReadXml(reader, System.Data.XmlReadMode.IgnoreSchema);
        }

        protected override System.Xml.Schema.XmlSchema GetSchemaSerializable() {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            this.WriteXmlSchema(new System.Xml.XmlTextWriter(stream, null));
            // Rewind after writing; left at the end, the reader would see an empty stream and the
            // schema read would fail.
            stream.Position = 0;
            return System.Xml.Schema.XmlSchema.Read(new System.Xml.XmlTextReader(stream), null);
        }
        
        private void InitClass() {
            this.DataSetName = "CustomerSet";
            this.Namespace = "http://www.tempuri.org/CustomerSet.xsd";
            this.tablecustomer = new customerDataTable();
            this.Tables.Add(this.tablecustomer);
        }

        private bool ShouldSerializecustomer() {
            return false;
        }

        public delegate void customerRowChangeEventHandler(object sender, customerRowChangeEvent e);

        /// <summary>
        /// Holds the customer rows; it has no primary key, so duplicate IDs are accepted and rows
        /// cannot be looked up by ID.
        /// </summary>
        public class customerDataTable : System.Data.DataTable, System.Collections.IEnumerable {
            private System.Data.DataColumn columnID;
            private System.Data.DataColumn columnName;
            
            internal customerDataTable() : 
                    base("customer") {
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
            
            internal System.Data.DataColumn NameColumn {
                get {
                    return this.columnName;
                }
            }

            public customerRow this[int index] {
                get {
                    return ((customerRow)(this.Rows[index]));
                }
            }
            
            public event customerRowChangeEventHandler customerRowChanged;
            
            public event customerRowChangeEventHandler customerRowChanging;
            
            public event customerRowChangeEventHandler customerRowDeleted;
            
            public event customerRowChangeEventHandler customerRowDeleting;

            public void AddcustomerRow(customerRow row) {
                this.Rows.Add(row);
            }
            
            /// <summary>
            /// Values go into ItemArray in column order, ID then Name, matching the order InitClass
            /// adds the columns; the row joins the table immediately and is returned to the caller.
            /// </summary>
            public customerRow AddcustomerRow(int ID, string Name) {
                customerRow rowcustomerRow = ((customerRow)(this.NewRow()));
                rowcustomerRow.ItemArray = new object[] {
                        ID,
                        Name};
                this.Rows.Add(rowcustomerRow);
                return rowcustomerRow;
            }

            public System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            private void InitClass() {
                this.columnID = new System.Data.DataColumn("ID", typeof(int), "", System.Data.MappingType.Element);
                base.Columns.Add(this.columnID);
                // With AllowDBNull false on both columns, adding a row whose ID or Name is DBNull
                // throws instead of storing it.
                this.columnID.AllowDBNull = false;
                this.columnName = new System.Data.DataColumn("Name", typeof(string), "", System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnName.AllowDBNull = false;
            }
            
            public customerRow NewcustomerRow() {
                return ((customerRow)(this.NewRow()));
            }

            /// <summary>
            /// NewRow calls this factory, which is why the casts to customerRow in the indexer,
            /// AddcustomerRow and the event raisers hold for every row of this table.
            /// </summary>
            protected override System.Data.DataRow NewRowFromBuilder(System.Data.DataRowBuilder builder) {
                return new customerRow(builder);
            }
            
            protected override System.Type GetRowType() {
                return typeof(customerRow);
            }

            protected override void OnRowChanged(System.Data.DataRowChangeEventArgs e) {
                // The base call runs first, so untyped RowChanged subscribers are notified before
                // the typed customerRowChanged ones; the typed event fires only when it has a
                // subscriber. The other three overrides follow the same order.
                base.OnRowChanged(e);
                if ((this.customerRowChanged != null)) {
                    this.customerRowChanged(this, new customerRowChangeEvent(((customerRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowChanging(System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.customerRowChanging != null)) {
                    this.customerRowChanging(this, new customerRowChangeEvent(((customerRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleted(System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.customerRowDeleted != null)) {
                    this.customerRowDeleted(this, new customerRowChangeEvent(((customerRow)(e.Row)), e.Action));
                }
            }
            
            protected override void OnRowDeleting(System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.customerRowDeleting != null)) {
                    this.customerRowDeleting(this, new customerRowChangeEvent(((customerRow)(e.Row)), e.Action));
                }
            }

            public void RemovecustomerRow(customerRow row) {
                // DataRowCollection.Remove deletes the row and accepts the change at once, so the
                // row is detached rather than left marked as deleted for a later update.
                this.Rows.Remove(row);
            }
        }
        
        public class customerRow : System.Data.DataRow {
            private customerDataTable tablecustomer;
            
            internal customerRow(System.Data.DataRowBuilder rb) : 
                    base(rb) {
                // Caches the owning table so the property accessors can reach its column objects
                // without a name lookup.
                this.tablecustomer = ((customerDataTable)(this.Table));
            }

            public int ID {
                get {
                    return ((int)(this[this.tablecustomer.IDColumn]));
                }
                set {
                    this[this.tablecustomer.IDColumn] = value;
                }
            }
            
            public string Name {
                get {
                    return ((string)(this[this.tablecustomer.NameColumn]));
                }
                set {
                    this[this.tablecustomer.NameColumn] = value;
                }
            }
        }
        
        /// <summary>
        /// Carries the affected row and the DataRowAction, for example Add, Change or Delete, to
        /// handlers of the four typed events.
        /// </summary>
        public class customerRowChangeEvent : System.EventArgs {
            private customerRow eventRow;
            private System.Data.DataRowAction eventAction;
            
            public customerRowChangeEvent(customerRow row, System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }

            public customerRow Row {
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
