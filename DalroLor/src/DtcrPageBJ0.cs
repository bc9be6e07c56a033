/*
 * Detector page variant that takes its name from the string table and pairs a DtcrDataBJ0 data
 * object with a DtcrPanel for display. Dispose releases the designer component container, when one
 * exists, before the base class disposes.
 */
using System.Windows.Forms;
using HardCtrl;

namespace DalroLor
{
    public class DtcrPageBJ0:DtcrPage
    {
        #region 构造器
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        public DtcrPageBJ0()
		{
            Name = strs.Detector;
            data = new DtcrDataBJ0();
            InsPanel = new DtcrPanel(this);
		}
        

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion
        #endregion
    }
}
