/*
 * Runs each web method against the live service and checks what comes back. Get fetches raw text
 * such as the WSDL or a published schema. Call wraps the arguments in a SOAP 1.1 envelope, posts
 * it, and loads the method's Result element into a new DataSet of the requested type. The expected
 * IDs, names and counts come from the seeded test data, so changing that data means changing these
 * assertions.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using Xunit;

namespace CymeVel.Tests
{
    /// <summary>
    /// Calls the service that ./run.sh test starts on 127.0.0.1:8080, with tests/data.sql loaded
    /// into DBmag behind the SQL Server stand-in; the Dispose test builds the service in-process
    /// with src/Web.config's setting.
    /// </summary>
    public class ServiceTests
    {
        const string Url = "http://127.0.0.1:8080/businfo.asmx";
        const string Ns = "http://www.publisher.example/mag/zalriro/";

        static string Get(string query)
        {
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
                return client.DownloadString(Url + query);
        }

        static T Call<T>(string method, string arguments) where T : DataSet, new()
        {
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                client.Headers["Content-Type"] = "text/xml; charset=utf-8";
                // The SOAPAction is the namespace Ns followed by the method name, inside double
                // quotes.
                client.Headers["SOAPAction"] = "\"" + Ns + method + "\"";
                var response = new XmlDocument();
                response.LoadXml(client.UploadString(Url,
                    "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><" + method +
                    " xmlns=\"" + Ns + "\">" + arguments + "</" + method + "></soap:Body></soap:Envelope>"));
                var set = new T();
                // Only the element named after the method plus Result in the service namespace,
                // e.g. GetTitleResult, is read, so ReadXml sees the returned data set rather than
                // the SOAP envelope.
                set.ReadXml(new XmlNodeReader(response.GetElementsByTagName(method + "Result", Ns)[0]));
                return set;
            }
        }

        [Fact]
        public void WsdlNamesTheWebMethodsAndTitleSetSchemaKeysOnID()
        {
            string wsdl = Get("?WSDL");
            foreach (string method in new[] { "GetCustomer", "GetTitle", "GetDetail" })
                Assert.Contains("<wsdl:operation name=\"" + method + "\">", wsdl);

            var schema = new DataSet();
            schema.ReadXmlSchema(new StringReader(Get("?schema=TitleSet")));
            Assert.Equal("ID", schema.Tables["GetTitle"].PrimaryKey.Single().ColumnName);
        }

        [Fact]
        public void GetCustomerReturnsEveryCustomer()
        {
            CustomerSet set = Call<CustomerSet>("GetCustomer", "");

            // Sorting the ID-and-name strings makes the check independent of the order in which
            // the service returns rows.
            Assert.Equal(new[] { "1 山田書店", "2 Sato Books", "3 No Titles" },
                set.customer.Rows.Cast<CustomerSet.customerRow>().Select(r => r.ID + " " + r.Name).OrderBy(s => s));
        }

        [Fact]
        public void GetTitleReturnsThatCustomersTitlesOnly()
        {
            TitleSet set = Call<TitleSet>("GetTitle", "<CustomerID>1</CustomerID>");

            Assert.Equal(2, set.GetTitle.Count);
            Assert.Equal("月刊エンジン", set.GetTitle.FindByID(10).Title);
            Assert.True(set.GetTitle.FindByID(11).IsTitleNull());
        }

        [Fact]
        public void GetTitleForACustomerWithNoTitlesIsEmpty()
        {
            Assert.Equal(0, Call<TitleSet>("GetTitle", "<CustomerID>3</CustomerID>").GetTitle.Count);
        }

        [Fact]
        public void GetDetailReturnsTheSubscription()
        {
            DataTable table = Call<DataSet>("GetDetail", "<CustomerID>2</CustomerID><TitleID>12</TitleID>").Tables["Table"];

            // Comparing ItemArray pins column order and types as well as values. A boxed long 2
            // does not equal the int 2, so a column widened by the database would fail here.
            Assert.Equal(new object[] { 2, "Sato Books", 12, "Weekly Garden", 5 }, table.Rows.Cast<DataRow>().Single().ItemArray);
        }

        [Fact]
        public void DisposeReleasesTheServiceAndItsComponents()
        {
            var service = new businfo();
            bool disposed = false;
            service.Disposed += (sender, e) => disposed = true;

            service.Dispose();

            Assert.True(disposed);
            // After Dispose, a web method call is expected to throw InvalidOperationException
            // rather than run.
            Assert.Throws<System.InvalidOperationException>(() => service.GetCustomer());
        }
    }
}
