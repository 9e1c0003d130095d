/*
 * Checks the data layer against real XML files in the program folder. Each case starts from
 * FirstLoad, which deletes those files so that the load writes the default data again.
 */
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace SplashShopper.Tests
{
	public class DataTests
	{
		[Fact]
		public void FirstLoadWritesAndReadsBackTheDefaultLists()
		{
			SplashShopperDataBase db = Device.FirstLoad();
			Assert.True(File.Exists(Path.Combine(Device.ProgramDir, "SplashShopperList.xml")));
			// The default data holds nine lists; Groceries has ID 1, and two of its items are
			// needed.
			Assert.Equal(9, db.Lists.count);
			Assert.Equal(1, db.Lists.getID("Groceries"));
			Assert.Equal(2, db.Lists.getItemByPk(1).nNeededItems);
		}

		[Fact]
		public void AnOpenedListHasItsReservedNameRows()
		{
			SplashShopperDataBase db = Device.FirstLoad();
			db.loadList(2);
			ComboBox stores = new ComboBox(true, true, true, true, false, "Store", db.Stores, 31);
			// An opened list's store combo has four rows, counting its reserved rows, and starts
			// on All; the categories combo, built with its third flag false, has three.
			Assert.Equal(4, stores.Items.Count);
			Assert.Equal(ComboBox.ALL_ID, stores.SelectedValue);
			ComboBox categories = new ComboBox(true, true, false, true, false, "Categories", db.Categories, 31);
			Assert.Equal(3, categories.Items.Count);
			Assert.True(File.Exists(Path.Combine(Device.ProgramDir, "2.xml")));
		}

		[Fact]
		public void ANewListWithoutAFileGetsTheEmptyListFile()
		{
			SplashShopperDataBase db = Device.FirstLoad();
			// With the file gone, loadList makes an empty list that still has the Unfiled store,
			// and writes a new file for it.
			File.Delete(Path.Combine(Device.ProgramDir, "3.xml"));
			db.loadList(3);
			Assert.Equal(0, db.AllItems.count);
			Assert.Equal("Unfiled", db.Stores.getName(ComboBox.UNFILED_ID));
			Assert.True(File.Exists(Path.Combine(Device.ProgramDir, "3.xml")));
		}

		[Fact]
		public void SyncReleasesTheDataAndLoadsTheFilesThePartnerBrings()
		{
			SplashShopperDataBase db = Device.FirstLoad();
			db.loadList(1);
			db.release();
			string file = Path.Combine(Device.ProgramDir, "SplashShopperList.xml");
			// Renames a list inside the released file, as a sync partner would; the next load
			// picks up the new name under the same ID 2.
			File.WriteAllText(file, File.ReadAllText(file).Replace("<Name>Hardware<", "<Name>Tools<"));
			db.load();
			Assert.Equal(2, db.Lists.getID("Tools"));
			db.loadList(1);
			Assert.Equal(3, db.AllItems.count);
		}

		[Fact]
		public void CurrencyFormatGivesTwoDecimalsToWholeAndOneDecimalAmounts()
		{
			// The padding works on the text: a whole number gains ".00", one decimal gains a zero,
			// three decimals stay as they are, and even "abc" gains ".00".
			Assert.Equal("12.00", EvveRia.Utility.CurrencyFormat("12"));
			Assert.Equal("12.50", EvveRia.Utility.CurrencyFormat("12.5"));
			Assert.Equal("12.345", EvveRia.Utility.CurrencyFormat("12.345"));
			Assert.Equal("abc.00", EvveRia.Utility.CurrencyFormat("abc"));
		}
	}
}
