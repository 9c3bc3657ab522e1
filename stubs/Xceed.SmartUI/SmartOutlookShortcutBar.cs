// Stand-in for Xceed SmartUI's Outlook shortcut bar (a commercial control library that no registry
// here serves): group headers in a column, the items of the one expanded group under its header.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Xceed.SmartUI.Controls.OutlookShortcutBar
{
  public class Group : SmartItem
  {
    private readonly SmartItemCollection items;
    private bool expanded;
    internal SmartItem selectedItem;

    public Group()
    {
      items = new SmartItemCollection(this);
    }

    public SmartItemCollection Items
    {
      get { return items; }
    }

    /// <summary>One group is open at a time: opening this one closes the others.</summary>
    public bool Expanded
    {
      get { return expanded; }
      set
      {
        if (value && Bar != null)
          foreach (Group other in Bar.Items)
            other.expanded = false;
        expanded = value;
        Invalidate();
      }
    }
  }

  public class SmartOutlookShortcutBar : Control, ISupportInitialize
  {
    private const int RowHeight = 24;
    private readonly SmartItemCollection items;

    public SmartOutlookShortcutBar(IContainer container)
    {
      container.Add(this);
      items = new SmartItemCollection(this);
      DoubleBuffered = true;
    }

    /// <summary>The groups, from the top.</summary>
    public SmartItemCollection Items
    {
      get { return items; }
    }

    public ImageList ItemsImageList { get; set; }

    void ISupportInitialize.BeginInit()
    {
    }

    void ISupportInitialize.EndInit()
    {
    }

    /// <summary>The rows from the top: each group's header and, under the expanded group, its items.</summary>
    private IEnumerable<SmartItem> Rows()
    {
      foreach (Group group in items)
      {
        yield return group;
        if (group.Expanded)
          foreach (SmartItem item in group.Items)
            yield return item;
      }
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      int y = 0;
      foreach (SmartItem row in Rows())
      {
        Rectangle bounds = new Rectangle(0, y, Width - 1, RowHeight - 1);
        if (row is Group)
        {
          e.Graphics.FillRectangle(SystemBrushes.Control, bounds);
          e.Graphics.DrawRectangle(SystemPens.ControlDark, bounds);
          TextRenderer.DrawText(e.Graphics, row.Text, row.Font, bounds, ForeColor);
        }
        else
        {
          if (row == ((Group)row.owner).selectedItem)
            e.Graphics.FillRectangle(Brushes.LightSteelBlue, bounds);
          if (ItemsImageList != null && row.imageIndex >= 0 && row.imageIndex < ItemsImageList.Images.Count)
            ItemsImageList.Draw(e.Graphics, 4, y + 4, row.imageIndex);
          bounds.X = 24;
          TextRenderer.DrawText(e.Graphics, row.Text, row.Font, bounds, ForeColor, TextFormatFlags.VerticalCenter);
        }
        y += RowHeight;
      }
      base.OnPaint(e);
    }

    /// <summary>
    /// A left click on a header expands that group, on an item selects it; then the clicked one
    /// raises its Click.
    /// </summary>
    protected override void OnMouseClick(MouseEventArgs e)
    {
      base.OnMouseClick(e);
      SmartItem row = e.Button == MouseButtons.Left ? Rows().ElementAtOrDefault(e.Y / RowHeight) : null;
      if (row is Group)
        ((Group)row).Expanded = true;
      else if (row != null)
        row.Select();
      row?.OnClick();
    }
  }
}
