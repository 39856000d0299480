/*
 * Exposes customer, title and detail queries as web methods that return DataSets read over one SQL
 * Server connection, whose connection string comes from the conDBMag.ConnectionString app setting.
 * InitializeComponent wires a fixed query into the customer adapter and the GetTitle stored
 * procedure into the title adapter, and each adapter maps its first result table onto the matching
 * typed table.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.Services;

namespace CymeVel
{
	[WebService(Namespace="http://www.publisher.example/mag/zalriro/")]

	public class businfo : System.Web.Services.WebService
	{
		private System.Data.SqlClient.SqlConnection conDBMag;
		private System.Data.SqlClient.SqlDataAdapter daCustomers_All;
		private System.Data.SqlClient.SqlDataAdapter daTitle_CustomerID;
		private CustomerSet dsCustomer_All;
		private System.Data.SqlClient.SqlCommand scCustomer_All;
		private System.Data.SqlClient.SqlCommand scTitle_CustomerID;
		private TitleSet dsTitle_CustomerID;

		public businfo()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			System.Configuration.AppSettingsReader configurationAppSettings = new System.Configuration.AppSettingsReader();
			this.conDBMag = new System.Data.SqlClient.SqlConnection();
			this.scCustomer_All = new System.Data.SqlClient.SqlCommand();
			this.scTitle_CustomerID = new System.Data.SqlClient.SqlCommand();
			this.dsCustomer_All = new CustomerSet();
			this.dsTitle_CustomerID = new TitleSet();
			this.daTitle_CustomerID = new System.Data.SqlClient.SqlDataAdapter();
			this.daCustomers_All = new System.Data.SqlClient.SqlDataAdapter();
			((System.ComponentModel.ISupportInitialize)(this.dsCustomer_All)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dsTitle_CustomerID)).BeginInit();
			// 
			// conDBMag
			// 
			this.conDBMag.ConnectionString = ((string)(configurationAppSettings.GetValue("conDBMag.ConnectionString", typeof(string))));
			// 
			// scCustomer_All
			// 
			this.scCustomer_All.CommandText = "SELECT ID, Name FROM customer";
			this.scCustomer_All.Connection = this.conDBMag;
			// 
			// scTitle_CustomerID
			// 
			this.scTitle_CustomerID.CommandText = "GetTitle";
			this.scTitle_CustomerID.CommandType = System.Data.CommandType.StoredProcedure;
			this.scTitle_CustomerID.Connection = this.conDBMag;
			this.scTitle_CustomerID.Parameters.Add(new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection
				.ReturnValue, true, ((System.Byte)(10)), ((System.Byte)(0)), "", System.Data.DataRowVersion.Current, null));
			this.scTitle_CustomerID.Parameters.Add(new System.Data.SqlClient.SqlParameter("@CustomerID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection
				.Input, true, ((System.Byte)(10)), ((System.Byte)(0)), "", System.Data.DataRowVersion.Current, null));
			// 
			// dsCustomer_All
			// 
			this.dsCustomer_All.DataSetName = "CustomerSet";
			this.dsCustomer_All.Locale = new System.Globalization.CultureInfo("ja-JP");
			this.dsCustomer_All.Namespace = "http://www.tempuri.org/CustomerSet.xsd";
			// 
			// dsTitle_CustomerID
			// 
			this.dsTitle_CustomerID.DataSetName = "TitleSet";
			this.dsTitle_CustomerID.Locale = new System.Globalization.CultureInfo("ja-JP");
			this.dsTitle_CustomerID.Namespace = "http://www.tempuri.org/TitleSet.xsd";
			// 
			// daTitle_CustomerID
			// 
			this.daTitle_CustomerID.SelectCommand = this.scTitle_CustomerID;
			this.daTitle_CustomerID.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
																										 new System.Data.Common.DataTableMapping("Table", "GetTitle", new System.Data.Common.DataColumnMapping[] {
																																																					 new System.Data.Common.DataColumnMapping("ID", "ID"),
																																																					 new System.Data.Common.DataColumnMapping("Title", "Title")})});
			// 
			// daCustomers_All
			// 
			this.daCustomers_All.SelectCommand = this.scCustomer_All;
			this.daCustomers_All.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
																									  new System.Data.Common.DataTableMapping("Table", "customer", new System.Data.Common.DataColumnMapping[] {
																																																				   new System.Data.Common.DataColumnMapping("ID", "ID"),
																																																				   new System.Data.Common.DataColumnMapping("Name", "Name")})});
			((System.ComponentModel.ISupportInitialize)(this.dsCustomer_All)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsTitle_CustomerID)).EndInit();

		}

		#region コンポーネント デザイナで生成されたコード 

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				this.conDBMag.Dispose();
				this.daCustomers_All.Dispose();
				this.daTitle_CustomerID.Dispose();
				this.dsCustomer_All.Dispose();
				this.dsTitle_CustomerID.Dispose();
			}
			base.Dispose( disposing );
		}
		
		#endregion

		[WebMethod]
		public CustomerSet GetCustomer()
		{
			this.daCustomers_All.Fill(this.dsCustomer_All);

			return this.dsCustomer_All;
		}

		[WebMethod]
		public TitleSet GetTitle(int CustomerID)
		{
			// The @CustomerID parameter must be set before Fill; Fill opens and closes the
			// connection itself when it is closed.
			this.daTitle_CustomerID.SelectCommand.Parameters[ "@CustomerID" ].Value = CustomerID;

			this.daTitle_CustomerID.Fill(this.dsTitle_CustomerID);

			return this.dsTitle_CustomerID;
		}

		[WebMethod]
		public System.Data.DataSet GetDetail( int CustomerID, int TitleID )
		{
			// Built on each call; the GetDetail procedure's result sets land in an untyped DataSet
			// under default table names such as Table.
			System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand( "GetDetail", conDBMag );

			cmd.CommandType = System.Data.CommandType.StoredProcedure;
			cmd.Parameters.Add( "@CustomerID", CustomerID );
			cmd.Parameters.Add( "@TitleID", TitleID );

			System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter( cmd );

			System.Data.DataSet ds = new System.Data.DataSet();

			da.Fill( ds );

			return ds;
		}

	}
}
