/*
 * A DataGridView column built on GvTextBoxCtxBtnCell that holds a string callback. DialogOkProc
 * invokes that callback, if any, with a value.
 */
using System.Windows.Forms;

namespace CyraNex
{
    public class GvTextBoxCtxBtnColumn : DataGridViewColumn
    {
        public GvTextBoxCtxBtnColumn()
            : base(new GvTextBoxCtxBtnCell())
        { }



        public delegate void DialogOK(string value);
        private event DialogOK onDialogOK;
        public event DialogOK OnDialogOK { add { onDialogOK += value; } remove { onDialogOK -= value; } }


        /// <summary>
        /// 故意采用与OnDialogOK不同的名字
        /// </summary>
        public void Set(DialogOK onDialogOK)
        {
            // Replaces every earlier subscriber, while OnDialogOK adds to them.
            this.onDialogOK	= onDialogOK;
        }

        public void DialogOkProc (string value)
        {
            if (onDialogOK != null)
            {
                onDialogOK(value);
            }
        }
    }
}
