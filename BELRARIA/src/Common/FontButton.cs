/*
 * A button that opens a font dialog when clicked, preset to the button's own font and text colour,
 * and applies the chosen font and colour back to the button only when the dialog ends with OK; the
 * same dialog is reused on every click.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.Serialization.Formatters.Binary;
using BELRARIA.Data;

namespace BELRARIA.Common
{
	/// <summary>
	/// 字型選擇按鈕
	/// </summary>
	public class FontButton : Button
	{
		/// <summary>
		/// 「色」タブを表示させるかどうかを指定する値を取得または設定します。
		/// </summary>
		public bool IsColor {
			get { return fdChoose.ShowColor; }
			set { fdChoose.ShowColor = value; }
		}

		private FontDialog fdChoose = new FontDialog();

		public FontButton() {
			fdChoose.ShowColor = true;
			this.Click += new EventHandler(LclFontBtn_Click);
		}

		void LclFontBtn_Click(object sender, EventArgs e)
		{
			fdChoose.Font = Font;
			fdChoose.Color = ForeColor;
			if (fdChoose.ShowDialog() == DialogResult.OK)
			{
				ForeColor = fdChoose.Color;
				Font = fdChoose.Font;
			}
		}

		/// <summary>
		/// フォントと文字色を設定します。
		/// </summary>
		/// <param name="font"></param>
		/// <param name="color"></param>
		public void SetFontColor(System.Drawing.Font font, System.Drawing.Color color) {
			// Stores a clone, so the button holds its own Font instance apart from the caller's.
			Font = font.Clone() as Font;
			ForeColor = color;
		}
	}
}
