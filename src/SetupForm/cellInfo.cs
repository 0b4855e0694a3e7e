/*
 * Holds one grid cell's state as public mutable fields: row and column, merge settings, text,
 * font, colours and pixel bounds. Its only behaviour is releasing its font.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Resources;
using elvelia.FunctionClass;
using elvelia.CControl;

namespace elvelia.SetupForm
{
    class cellInfo
    {
        public int row = 0;
        public int column = 0;
        public bool isMerged = false;
        public bool isChecked = false;
        public bool mergeOther = false;
        public int mergeRow = 0;
        public int mergeColumn = 0;
        public string text = "";
        /// <summary>
        /// Each instance creates its own font, and the finalizer disposes it, so this font must not
        /// be handed to other holders without copying it.
        /// </summary>
        public Font font = new Font("Tahoma", 12.0f, GraphicsUnit.Point);
        public Color bgColor = Color.Black;
        public Color foreColor = Color.White;
        public Color borderColor = Color.Red;
        public int left = 0;
        public int top = 0;
        public int width = 0;
        public int height = 0;
        public int mergeColumnNum;
        public int mergeRowNum;

        ~cellInfo()
        {
            this.font.Dispose();
        }
    }
}
