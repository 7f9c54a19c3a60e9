/*
 * Reads two bitmaps by name from the resources tied to the Resource type through one shared
 * ResourceManager; each property access calls GetObject and casts the result to Bitmap.
 */
using System.Drawing;
using System.Resources;

namespace VELLABEX.Nabivalka.Common.VELLABEXDictionary
{
    /// <summary>
    /// Картинки из Resource.resx.
    /// </summary>
    internal class Resource
    {
        static readonly ResourceManager resourceManager = new ResourceManager(typeof(Resource));

        internal static Bitmap bot_ok
        {
            get { return (Bitmap)resourceManager.GetObject("bot_ok"); }
        }

        internal static Bitmap bot_none
        {
            get { return (Bitmap)resourceManager.GetObject("bot_none"); }
        }
    }
}
