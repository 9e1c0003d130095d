/*
 * Views list rows sorted by Name and wraps them as List objects. addNew leaves the new row in an
 * open edit with FilePath set to its ID plus '.xml', so ID 12 gives '12.xml', and the caller has
 * to end or cancel that edit.
 */
namespace SplashShopper {
    using System.Data;
    using static SplashShopperDataBase;

    public class Lists : View {     
        public Lists(DataTable itemTable) : 
            base(itemTable){
            addStaticSortOrder("Name");
        }

        public List addNew() {
          List newList = new List(dv.AddNew());
          newList.beginEdit();
          newList.FilePath = newList.ID + ".xml";
          return newList;
        }

        public List getItem(int index) {
          return new List(dv[index]);
        }

        /// <summary>
        /// Linear search over the filtered view by ID; the List returned wraps the row at the
        /// position where the loop stopped.
        /// </summary>
        public List getItemByPk(int ID) {
            int index= 0;
            for (; index < dv.Count; index++){
                if((int)dv[index]["ID"] == ID) {
                    break;
                }
            }
            return getItem(index);
        }

        public int getID(string name) {
            // Find searches the sort key, which is Name from the constructor's static sort; -1
            // means no list has that exact name.
            int index = dv.Find(name);
            if (index > -1) {
                DataRowView curRow = dv[index];
                if (curRow != null) {
                    return (int) curRow["ID"];                    
                }
            }
            return -1;
        }

    }
}
