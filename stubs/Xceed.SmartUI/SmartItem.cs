// Stand-in for Xceed SmartUI (a commercial control library that no registry here serves): the items,
// their click event and the licence key holder, with only the members that ctlOutlookBar calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Xceed.SmartUI.Controls.OutlookShortcutBar;

namespace Xceed.SmartUI
{
  public sealed class Licenser
  {
    /// <summary>Holds the key that the host gives; the stand-in checks nothing with it.</summary>
    public static string LicenseKey;
  }

  public delegate void SmartItemClickEventHandler(object sender, SmartItemClickEventArgs e);

  public class SmartItemClickEventArgs : EventArgs
  {
    private readonly SmartItem item;

    public SmartItemClickEventArgs(SmartItem item)
    {
      this.item = item;
    }

    public SmartItem Item
    {
      get { return item; }
    }
  }

  public class SmartItem
  {
    private string text;
    private Font font;
    /// <summary>The group or the bar whose Items hold this item.</summary>
    internal object owner;
    internal int imageIndex = -1;

    public event SmartItemClickEventHandler Click;

    public string Text
    {
      get { return text; }
      set { text = value; Invalidate(); }
    }

    public object Tag { get; set; }

    /// <summary>The item's own font, else its group's, else the bar's.</summary>
    public Font Font
    {
      get { return font ?? (owner is SmartItem ? ((SmartItem)owner).Font : ((Control)owner)?.Font); }
      set { font = value; Invalidate(); }
    }

    /// <summary>Marks this item as its group's selected item.</summary>
    public void Select()
    {
      if (owner is Group)
        ((Group)owner).selectedItem = this;
      Invalidate();
    }

    internal SmartOutlookShortcutBar Bar
    {
      get { return owner is SmartItem ? ((SmartItem)owner).Bar : owner as SmartOutlookShortcutBar; }
    }

    internal void Invalidate()
    {
      Bar?.Invalidate();
    }

    internal void OnClick()
    {
      Click?.Invoke(this, new SmartItemClickEventArgs(this));
    }
  }

  public class SmartItemCollection : IEnumerable
  {
    private readonly List<SmartItem> items = new List<SmartItem>();
    private readonly object owner;

    internal SmartItemCollection(object owner)
    {
      this.owner = owner;
    }

    public int Count
    {
      get { return items.Count; }
    }

    public SmartItem this[int index]
    {
      get { return items[index]; }
    }

    public SmartItem Add(string text, int imageIndex)
    {
      SmartItem item = new SmartItem();
      item.Text = text;
      item.imageIndex = imageIndex;
      return Add(item);
    }

    public SmartItem Add(SmartItem item)
    {
      item.owner = owner;
      items.Add(item);
      item.Invalidate();
      return item;
    }

    public void Clear()
    {
      foreach (SmartItem item in items)
      {
        item.Invalidate();
        item.owner = null;
      }
      items.Clear();
    }

    public IEnumerator GetEnumerator()
    {
      return items.GetEnumerator();
    }
  }
}
