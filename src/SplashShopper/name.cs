/*
 * A pair of an integer ID and a name string, set once by the constructor and read-only afterwards.
 */
namespace SplashShopper {
    public class name {
        int id;
        string sName;

        public name(int id, string sName) {
            this.id = id;
            this.sName = sName;
        }

        public int ID {
            get {
                return id;
            }
        }

        public string Name {
            get {
                return sName;
            }
        }
    }
}
