// Stand-in for SunnyUI (not served): each control on its Windows Forms twin.
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UIForm : Form { }
    public class UITabControl : TabControl { }
    public class UITextBox : TextBox { }
    public class UILabel : Label { }
    public class UISymbolButton : Button { }
    public class UICheckBox : CheckBox { }
    public class UIComboBox : ComboBox { }

    public class UIEditForm : UIForm
    {
        public UIEditForm()
        {
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            AcceptButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            CancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            buttons.Controls.AddRange(new[] { (Control)AcceptButton, (Control)CancelButton });
            Controls.Add(buttons);
        }
    }

    public class BaseConfig<T> where T : BaseConfig<T>, new()
    {
        public static T Current { get; } = new T();
    }
}
