/*
 * Loads interface bitmaps embedded in the assembly, building each one from a manifest resource
 * stream.
 */
using System.Drawing;
using System.Reflection;

namespace DalroLor.Properties
{
    /// <summary>
    /// 界面图片（嵌入资源；图片暂为空白占位）
    /// </summary>
    internal class Resources
    {
        private static Bitmap Load(string name)
        {
            // The resource name is "DalroLor.Resources." plus the file name, and each property
            // read creates a new Bitmap.
            return new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("DalroLor.Resources." + name));
        }

        /// <summary>外触发：上升沿</summary>
        internal static Bitmap 上升沿 { get { return Load("rise.png"); } }
        /// <summary>外触发：下降沿</summary>
        internal static Bitmap 下降沿 { get { return Load("trail.png"); } }
        /// <summary>表格单元格中的按钮</summary>
        internal static Bitmap 按钮 { get { return Load("button.png"); } }
    }
}
