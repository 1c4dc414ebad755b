// Stand-in for Infralution.Localization's CultureManager, a commercial component that no package
// registry serves. Only the members the program uses: the constructor taking a container,
// ManagedControl and UICulture. Setting UICulture sets the thread's UI culture and re-applies the
// managed form's resources for that culture, so a language chosen in the menu shows wherever a
// translation exists (none ships, so English stays).
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace Infralution.Localization
{
    public class CultureManager : Component
    {
        private Control managedControl;
        private CultureInfo uiCulture;

        public CultureManager(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }

        /// <summary>The form whose resources are re-applied when UICulture changes.</summary>
        public Control ManagedControl
        {
            get { return managedControl; }
            set { managedControl = value; }
        }

        /// <summary>The UI culture; setting it re-applies the managed form's resources.</summary>
        public CultureInfo UICulture
        {
            get { return uiCulture ?? Thread.CurrentThread.CurrentUICulture; }
            set
            {
                uiCulture = value;
                Thread.CurrentThread.CurrentUICulture = value;
                if (managedControl != null && value != null)
                {
                    ComponentResourceManager resources = new ComponentResourceManager(managedControl.GetType());
                    managedControl.SuspendLayout();
                    Apply(resources, managedControl, "$this", value);
                    ApplyToChildren(resources, managedControl, value);
                    managedControl.ResumeLayout(true);
                }
            }
        }

        // The texts change; where the program has moved or resized a control, or shown or hidden
        // a menu item, since it was built, that stays as it is.
        private static void Apply(ComponentResourceManager resources, Control c, string name, CultureInfo culture)
        {
            System.Drawing.Rectangle bounds = c.Bounds;
            resources.ApplyResources(c, name, culture);
            c.Bounds = bounds;
        }

        // Controls and their tool strip items are re-applied by name; keys the resources lack are
        // skipped by ApplyResources.
        private static void ApplyToChildren(ComponentResourceManager resources, Control parent, CultureInfo culture)
        {
            foreach (Control c in parent.Controls)
            {
                if (!string.IsNullOrEmpty(c.Name))
                    Apply(resources, c, c.Name, culture);
                ToolStrip ts = c as ToolStrip;
                if (ts != null)
                    ApplyToItems(resources, ts.Items, culture);
                ApplyToChildren(resources, c, culture);
            }
        }

        private static void ApplyToItems(ComponentResourceManager resources, ToolStripItemCollection items, CultureInfo culture)
        {
            foreach (ToolStripItem item in items)
            {
                if (!string.IsNullOrEmpty(item.Name))
                {
                    bool available = item.Available;
                    resources.ApplyResources(item, item.Name, culture);
                    item.Available = available;
                }
                ToolStripDropDownItem dd = item as ToolStripDropDownItem;
                if (dd != null && dd.HasDropDownItems)
                    ApplyToItems(resources, dd.DropDownItems, culture);
            }
        }
    }
}
