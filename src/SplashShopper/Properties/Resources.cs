/*
 * Strongly typed access to this assembly's embedded resources. One ResourceManager is created on
 * first use, and each string property asks it for one key in the chosen culture. Setting Culture
 * changes the culture of every later lookup; while it is null, the ResourceManager uses the
 * current UI culture. A key with no resource gives null instead of an exception.
 */
namespace SplashShopper.Properties
{
    [System.Runtime.CompilerServices.CompilerGenerated(), System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0"), System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources
    {
        /// <summary>
        /// Created on first access of ResourceManager and reused for every later lookup.
        /// </summary>
        private static System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// null means the current UI culture is used.
        /// </summary>
        private static System.Globalization.CultureInfo resourceCulture;

        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    // The base name must match the embedded resources name, or each lookup throws
                    // MissingManifestResourceException.
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("SplashShopper.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Applies to every property below at the moment it is read.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        /// Each numbered property returns the string stored under the key equal to its own name.
        /// </summary>
        internal static string _1
        {
            get
            {
                return ResourceManager.GetString("_1", resourceCulture);
            }
        }

        internal static string _2
        {
            get
            {
                return ResourceManager.GetString("_2", resourceCulture);
            }
        }

        internal static string _3
        {
            get
            {
                return ResourceManager.GetString("_3", resourceCulture);
            }
        }

        internal static string _4
        {
            get
            {
                return ResourceManager.GetString("_4", resourceCulture);
            }
        }

        internal static string _5
        {
            get
            {
                return ResourceManager.GetString("_5", resourceCulture);
            }
        }

        internal static string _6
        {
            get
            {
                return ResourceManager.GetString("_6", resourceCulture);
            }
        }

        internal static string _7
        {
            get
            {
                return ResourceManager.GetString("_7", resourceCulture);
            }
        }

        internal static string _8
        {
            get
            {
                return ResourceManager.GetString("_8", resourceCulture);
            }
        }

        internal static string _9
        {
            get
            {
                return ResourceManager.GetString("_9", resourceCulture);
            }
        }

        /// <summary>
        /// Keys are case-sensitive by default, so a property name and its resource key must match
        /// exactly.
        /// </summary>
        internal static string List
        {
            get
            {
                return ResourceManager.GetString("List", resourceCulture);
            }
        }

        internal static string NewXml
        {
            get
            {
                return ResourceManager.GetString("NewXml", resourceCulture);
            }
        }

        internal static string SplashShopperList
        {
            get
            {
                return ResourceManager.GetString("SplashShopperList", resourceCulture);
            }
        }
    }
}
