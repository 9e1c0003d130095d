using System.IO;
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
			Assert.Equal(9, db.Lists.count);
			Assert.Equal(1, db.Lists.getID("Groceries"));
			Assert.Equal(2, db.Lists.getItemByPk(1).nNeededItems);
		}
	}
}
