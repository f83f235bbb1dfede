/*
 * Checks how config tables are read from tab-separated bytes: columns are matched by header name,
 * a byte order mark, unknown columns and blank lines are ignored, a repeated key keeps its first
 * row, and fractions parse the same under any culture. The tables are static, so each test parses
 * the shipped data back in its finally block.
 */
using System.Globalization;
using System.Text;
using SydaTia.Game;
using Xunit;

namespace Game.Tests
{
    public class Issue03TableParseTests
    {
        [Fact]
        public void ColumnsFollowTheHeaderUnknownOnesAreSkippedAndARepeatedKeyKeepsTheFirstRow()
        {
            // A byte order mark before the first column name is not part of the name.
            string file = "\uFEFFItemValue\tNote\tItemID\tItemType\tItemCost\r\n"
                + "2|30\tx\tItem_A\tBoostItem\t20\r\n"
                + "\r\n"
                + "5|120\ty\tItem_A\tBoostItem\t80\r\n"
                + "3|60\tz\tItem_B\tBoostItem\r\n";
            try
            {
                // The second Item_A row (cost 80) is dropped, and Item_B has no ItemCost column,
                // so its cost reads as 0.
                TDPropItemConfigTable.Parse(Encoding.UTF8.GetBytes(file));
                Assert.Equal(2, TDPropItemConfigTable.count);
                TDPropItemConfig first = TDPropItemConfigTable.GetData("Item_A");
                Assert.Equal(20, first.itemCost);
                Assert.Equal(2, first.Rate);
                Assert.Equal(0, TDPropItemConfigTable.GetData("Item_B").itemCost);
            }
            finally
            {
                TDPropItemConfigTable.Parse(TowerSave.Table("PropItemConfig"));
            }
        }

        [Fact]
        public void FractionsReadTheSameUnderACultureWithADecimalComma()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            try
            {
                // de-DE writes 3,05 for 3.05, so a culture-dependent parse would misread every
                // fraction in the tables.
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                TowerSave.LoadTables();
                Assert.Equal(3.05f, TDElevatorConfigTable.GetData(2).GetMoveSpeed());
                Assert.Equal(1.52f, TDTransportConfigTable.GetMoveSpeed(2));
                Assert.Equal(0.5f, TDKitchenConfigTable.GetMoveSpeed(1, 1));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
                TowerSave.LoadTables();
            }
        }
    }
}
