using System;
using System.IO;
using System.Text;
using Ixberex;
using SydaTia.Game;
using Xunit;

namespace Game.Tests
{
    public class Issue03TableParseTests
    {
        private static byte[] Shipped(string table)
        {
            return File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "Resources/Table/" + table + ".txt"));
        }

        [Fact]
        public void ColumnsFollowTheHeaderUnknownOnesAreSkippedAndARepeatedKeyKeepsTheFirstRow()
        {
            string file = "Note\tItemValue\tItemID\tItemType\tItemCost\r\n"
                + "x\t2|30\tItem_A\tBoostItem\t20\r\n"
                + "\r\n"
                + "y\t5|120\tItem_A\tBoostItem\t80\r\n"
                + "z\t3|60\tItem_B\tBoostItem\r\n";
            try
            {
                TDPropItemConfigTable.Parse(Encoding.UTF8.GetBytes(file));
                Assert.Equal(2, TDPropItemConfigTable.count);
                TDPropItemConfig first = TDPropItemConfigTable.GetData("Item_A");
                Assert.Equal(20, first.itemCost);
                Assert.Equal(2, first.Rate);
                Assert.Equal(0, TDPropItemConfigTable.GetData("Item_B").itemCost);
            }
            finally
            {
                TDPropItemConfigTable.Parse(Shipped("PropItemConfig"));
            }
        }

        [Fact]
        public void AFrameworkTableReadsByHeaderAndKeepsTheFirstRowOfARepeatedKey()
        {
            try
            {
                TDConstTable.Parse(Encoding.UTF8.GetBytes("\uFEFFValue\tKey\nfirst\tA\nsecond\tA\n"));
                Assert.Single(TDConstTable.dataList);
                Assert.Equal("first", TDConstTable.GetData("A").value);
            }
            finally
            {
                TDConstTable.Parse(Shipped("Const"));
            }
        }
    }
}
