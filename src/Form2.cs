/*
 * A borderless, centred form that shows one splash image.
 */
using System.Windows.Forms;

namespace DaldaDor
{
    public partial class Form2 : Form
    {
        public Form2()
        {
            InitializeComponent();
        }
    }
}
