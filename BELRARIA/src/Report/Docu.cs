using System.Drawing;
using System.Drawing.Printing;

namespace BELRARIA.Report
{
	/// <summary>
	/// 打印开始：e为null时表示从虚拟打印转入实际打印（见Rpt.prvDocu_PrintPage），调用者须重置打印游标。
	/// </summary>
	public delegate void DocuBegin(PrintEventArgs e);
	/// <summary>
	/// 打印一页：返回true表示全部内容已打印完毕，false表示本页已满，下页继续。
	/// </summary>
	public delegate bool DocuPage(Graphics g);
}
