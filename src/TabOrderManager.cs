using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace QuameTix
{
    /// <summary>
    /// Gives the controls of a form the tab order in which they are read: row by row from the top,
    /// and from left to right within a row, in every container as well.
    /// </summary>
    public class TabOrderManager
    {
        private readonly Control _container;

        public TabOrderManager(Control container)
        {
            _container = container;
        }

        public void SetTabOrder()
        {
            SetTabOrder(_container);
        }

        private static void SetTabOrder(Control container)
        {
            List<Control> ordered = container.Controls.Cast<Control>()
                .OrderBy(c => c.Top)
                .ThenBy(c => c.Left)
                .ToList();
            for (int i = 0; i < ordered.Count; i++)
            {
                ordered[i].TabIndex = i;
                // The inner parts of a numeric box or a grid keep their own order.
                if (ordered[i].HasChildren && !(ordered[i] is UpDownBase) && !(ordered[i] is DataGridView))
                    SetTabOrder(ordered[i]);
            }
        }
    }
}
