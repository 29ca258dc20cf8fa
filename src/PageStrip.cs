/*
 * Lists NavigationGroup controls in a bordered panel and tracks the selected item. Each group
 * added through AddItem is subscribed to; when a group reports a selection, every other group in
 * the panel is deselected. The sender is then stored and SelectionChangedHandler is invoked. On
 * load, the children are stacked top to bottom with a 5-pixel margin and stretched to the panel's
 * inner width.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

public sealed class PageStrip : UserControl
{
    public delegate void SelectionHandler(object p0, EventArgs p1);

    /// <summary>
    /// A public delegate field rather than an event, so callers can assign it directly; when it is
    /// null no notification is sent.
    /// </summary>
    public SelectionHandler SelectionChangedHandler;
    #region Zmienne
    public static Color TanColor = Color.Tan;
    public static Color WhiteColor = Color.White;
    public static Color YellowGreenColor = Color.YellowGreen;
    public static Color ForestGreenColor = Color.ForestGreen;
    private NavigationItem selectedItem;
    private IContainer components;
    private Panel itemsPanel;
    #endregion

    public PageStrip()
    {
        InitializeComponent();
    }

    public NavigationItem GetSelected()
    {
        return selectedItem;
    }

    public void AddItem(NavigationGroup a)
    {
        a.ItemSelected += new NavigationGroup.ThumbnailEventHandler(OnItemSelected);
        itemsPanel.Controls.Add(a);
    }

    public void ClearSelection()
    {
        // Deselects only the stored item and forgets it; the other groups are not touched.
        if (selectedItem != null)
        {
            selectedItem.Deselect();
            selectedItem = null;
        }
    }
    #region Zdarzenia

    private void OnStripLoad(object a, EventArgs e)
    {
        // Layout happens only on Load, so groups added afterwards keep their own location and
        // size.
        int margin = 5;
        int top = margin;
        for (int i = 0; i < itemsPanel.Controls.Count; i++)
        {
            itemsPanel.Controls[i].Location = new Point(margin, top);

            int height = itemsPanel.Controls[i].Height;
            // The width removes both 3D borders and both margins; for example, a 150-wide panel
            // with a border width of 2 gives 150 - 4 - 10 = 136.
            itemsPanel.Controls[i].Size = new Size(itemsPanel.Width -
                 SystemInformation.Border3DSize.Width * 2 - margin * 2, height);
            top += height;
        }
    }

    private void OnItemSelected(object a, EventArgs e)
    {
        for (int i = 0; i < itemsPanel.Controls.Count; i++)
        {
            // Every child of the panel is expected to be a NavigationGroup, because the cast
            // throws for any other control.
            NavigationGroup group = (NavigationGroup)itemsPanel.Controls[i];
            if ((object)group != (object)(NavigationGroup)a)
            {
                group.Deselect();
            }
        }

        // The selection is stored before subscribers are notified, so a handler that calls
        // GetSelected sees the new item.
        selectedItem = (NavigationItem)a;

        if (SelectionChangedHandler != null)
        {
            SelectionChangedHandler(a, e);
        }
    }

    #endregion

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    #region Inicjalizacja (Designer)

    private void InitializeComponent()
    {
        this.itemsPanel = new Panel();
        this.SuspendLayout();

        this.itemsPanel.BackColor = Color.White;
        this.itemsPanel.BorderStyle = BorderStyle.Fixed3D;
        this.itemsPanel.Dock = DockStyle.Fill;
        this.itemsPanel.Location = new System.Drawing.Point(0, 0);
        this.itemsPanel.Name = "Panel";
        this.itemsPanel.Size = new System.Drawing.Size(150, 150);
        this.itemsPanel.TabIndex = 0;

        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.BackColor = Color.White;
        this.Controls.Add(this.itemsPanel);
        this.Name = "ApplicationBoard";
        this.Load += new System.EventHandler(OnStripLoad);
        this.ResumeLayout(false);
    }
    #endregion
}
