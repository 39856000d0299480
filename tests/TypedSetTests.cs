/*
 * Checks the typed DataSets' own constraints without the service: CustomerSet forbids a null Name
 * but leaves ID unkeyed, while TitleSet keys on ID and allows a null Title.
 */
using System.Data;
using Xunit;

namespace CymeVel.Tests
{
    public class TypedSetTests
    {
        [Fact]
        public void CustomerSetRefusesANullNameAndAcceptsARepeatedID()
        {
            var set = new CustomerSet();

            Assert.Throws<NoNullAllowedException>(() => set.customer.AddcustomerRow(1, null));
            set.customer.AddcustomerRow(1, "A");
            set.customer.AddcustomerRow(1, "B");
            Assert.Equal(2, set.customer.Count);
        }

        [Fact]
        public void TitleSetKeysOnIDAndGuardsANullTitle()
        {
            var set = new TitleSet();
            TitleSet.GetTitleRow row = set.GetTitle.AddGetTitleRow(1, null);

            Assert.Throws<ConstraintException>(() => set.GetTitle.AddGetTitleRow(1, "Again"));
            Assert.Null(set.GetTitle.FindByID(2));
            Assert.Same(row, set.GetTitle.FindByID(1));
            Assert.True(row.IsTitleNull());
            // Reading a null Title through the typed property throws, so callers must test
            // IsTitleNull first.
            Assert.Throws<StrongTypingException>(() => row.Title);
        }
    }
}
