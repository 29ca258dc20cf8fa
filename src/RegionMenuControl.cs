/*
 * Adds to the triangular control a three-item context menu that is available only while the
 * pointer is inside the region. Callers subscribe to each item through Add and Remove methods.
 * These update delegate fields without locks by using compare-exchange loops. Clicking an item
 * calls whatever delegates are stored for it. SetActive switches a flag that controls both the
 * fill color and which items are enabled: when inactive only the first item is enabled, and when
 * active only the second and third are. Both this class and its base wire MouseMove handlers, so
 * both handlers run on each move.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

///////////////////////////////////////////////////////////////////////////////////////////////
/// Implementacja klasy RegionMenuControl.

public sealed class RegionMenuControl : RegionControlBase
{
	//------------------------------------------------------------------------------------------
	/// Publiczny konstruktor bezparametryczny.

	public RegionMenuControl
	()
	{
		// The base constructor has already built the triangle and wired its paint and cursor
		// handlers. This call adds the menu and this class's own handlers.
		InitializeComponent();
		// Must run after InitializeComponent, because it looks the items up in the menu. With
		// active still false, it puts the menu in its inactive state.
		UpdateMenuItems();
	}

	//------------------------------------------------------------------------------------------
	/// Sk³adowe publiczne.

	public delegate void MenuActionHandler(object sender, System.EventArgs e);

	/// <summary>
	/// Reads the current list, combines the handler into it and publishes the result only if the
	/// field still holds what was read. If another thread swapped the field in between, the loop
	/// retries with the newer value.
	/// </summary>
	public void AddItemOneHandler(MenuActionHandler handler)
	{
		MenuActionHandler current = this.itemOneHandlers;
		MenuActionHandler previous;
		do
		{
			previous = current;
			MenuActionHandler combined = (MenuActionHandler)System.Delegate.Combine(previous, handler);
			current = System.Threading.Interlocked.CompareExchange<MenuActionHandler>(ref this.itemOneHandlers, combined, previous);
		} while (current != previous);
	}

	/// <summary>
	/// The same retry loop as for adding. Removing a handler that is not in the list leaves the
	/// list as it was, and removing the last handler leaves null.
	/// </summary>
	public void RemoveItemOneHandler(MenuActionHandler handler)
	{
		MenuActionHandler current = this.itemOneHandlers;
		MenuActionHandler previous;
		do
		{
			previous = current;
			MenuActionHandler remaining = (MenuActionHandler)System.Delegate.Remove(previous, handler);
			current = System.Threading.Interlocked.CompareExchange<MenuActionHandler>(ref this.itemOneHandlers, remaining, previous);
		} while (current != previous);
	}

	/// <summary>
	/// Works like the first item's add method, but on the second item's field.
	/// </summary>
	public void AddItemTwoHandler(MenuActionHandler handler)
	{
		MenuActionHandler current = this.itemTwoHandlers;
		MenuActionHandler previous;
		do
		{
			previous = current;
			MenuActionHandler combined = (MenuActionHandler)System.Delegate.Combine(previous, handler);
			current = System.Threading.Interlocked.CompareExchange<MenuActionHandler>(ref this.itemTwoHandlers, combined, previous);
		} while (current != previous);
	}

	public void RemoveItemTwoHandler(MenuActionHandler handler)
	{
		MenuActionHandler current = this.itemTwoHandlers;
		MenuActionHandler previous;
		do
		{
			previous = current;
			MenuActionHandler remaining = (MenuActionHandler)System.Delegate.Remove(previous, handler);
			current = System.Threading.Interlocked.CompareExchange<MenuActionHandler>(ref this.itemTwoHandlers, remaining, previous);
		} while (current != previous);
	}

	/// <summary>
	/// Works like the first item's add method, but on the third item's field.
	/// </summary>
	public void AddItemThreeHandler(MenuActionHandler handler)
	{
		MenuActionHandler current = this.itemThreeHandlers;
		MenuActionHandler previous;
		do
		{
			previous = current;
			MenuActionHandler combined = (MenuActionHandler)System.Delegate.Combine(previous, handler);
			current = System.Threading.Interlocked.CompareExchange<MenuActionHandler>(ref this.itemThreeHandlers, combined, previous);
		} while (current != previous);
	}

	public void RemoveItemThreeHandler(MenuActionHandler handler)
	{
		MenuActionHandler current = this.itemThreeHandlers;
		MenuActionHandler previous;
		do
		{
			previous = current;
			MenuActionHandler remaining = (MenuActionHandler)System.Delegate.Remove(previous, handler);
			current = System.Threading.Interlocked.CompareExchange<MenuActionHandler>(ref this.itemThreeHandlers, remaining, previous);
		} while (current != previous);
	}

	//----------------------------------------------------------------

	public bool IsActive()
	{
		return this.active;
	}

	/// <summary>
	/// Setting the value the flag already has does nothing, so there is no repaint and no menu
	/// update.
	/// </summary>
	public void SetActive(bool value)
	{
		if (value != this.active)
		{
			this.active = value;

			UpdateColor();
			UpdateMenuItems();
		}
	}

	//------------------------------------------------------------------------------------------
	/// Sk³adowe prywatne.

	private MenuActionHandler itemOneHandlers = null;
	private MenuActionHandler itemTwoHandlers = null;
	private MenuActionHandler itemThreeHandlers = null;
	private bool active;

	//------------------------------------------------------------------------------------------

	private void UpdateMenuItems()
	{
		// The keys must match the Name values set in InitializeComponent. An unknown key returns
		// no item, and setting Enabled on it then throws.
		if (this.active)
		{
			contextMenu.Items["gen"].Enabled = false;
			contextMenu.Items["gee"].Enabled = true;
			contextMenu.Items["geb"].Enabled = true;
		}
		else
		{
			contextMenu.Items["gen"].Enabled = true;
			contextMenu.Items["gee"].Enabled = false;
			contextMenu.Items["geb"].Enabled = false;
		}
	}

	//------------------------------------------------------------------------------------------

	private void UpdateColor()
	{
		if (this.active)
		{
			this.CurrentColor = this.ActiveColor;
		}
		else
		{
			this.CurrentColor = this.DefaultColor;
		}

		// Invalidate forces a repaint so the new CurrentColor is drawn.
		this.Invalidate();
	}

	//==========================================================================================
	// Metody obs³ugi zdarzeñ.
	//==========================================================================================

	//------------------------------------------------------------------------------------------

	private void OnControlClick(object sender, System.EventArgs e)
	{
		// The click position is in client coordinates. It is converted to screen coordinates
		// because Show positions the menu on the screen.
		Point location = new Point(((MouseEventArgs)e).X, ((MouseEventArgs)e).Y);
		Point screenLocation = this.PointToScreen(location);

		// A click with any mouse button inside the triangle opens the menu at the pointer.
		if (HitRegion.IsVisible(location))
		{
			this.ContextMenuStrip = contextMenu;
			this.ContextMenuStrip.Show(screenLocation);
		}
		else
		{
			// Clearing the strip stops a right-click outside the triangle from opening the menu.
			this.ContextMenuStrip = null;
		}

		return;
	}


	//------------------------------------------------------------------------------------------

	private void OnControlMouseMove(object sender, MouseEventArgs e)
	{
		// Keeps ContextMenuStrip in step with the pointer, so the built-in right-click menu
		// appears only inside the region.
		if (HitRegion.IsVisible(e.Location))
		{
			this.ContextMenuStrip = contextMenu;
		}
		else
		{
			this.ContextMenuStrip = null;
		}

		return;
	}


	//------------------------------------------------------------------------------------------

	private void OnItemOneClick
	(object sender, System.EventArgs e)
	{
		// The field is null when nothing is subscribed. The sender passed on is the menu item, not
		// this control.
		if (this.itemOneHandlers != null)
		{
			this.itemOneHandlers(sender, e);
		}
		return;
	}


	//------------------------------------------------------------------------------------------

	private void OnItemTwoClick
	(object sender, System.EventArgs e)
	{
		if (this.itemTwoHandlers != null)
		{
			this.itemTwoHandlers(sender, e);
		}
		return;
	}


	//------------------------------------------------------------------------------------------

	private void OnItemThreeClick
	(object sender, System.EventArgs e)
	{
		if (this.itemThreeHandlers != null)
		{
			this.itemThreeHandlers(sender, e);
		}
		return;
	}


	//==========================================================================================
	// Niestandardowa obs³uga niszczenia obiektu.
	//==========================================================================================

	//------------------------------------------------------------------------------------------
	/// Sk³adowe na potrzeby niszczenia okna w kontrolce.

	private System.ComponentModel.IContainer components = null;
	/// <summary>
	/// Created with the components container, so disposing that container also disposes the menu.
	/// </summary>
	private ContextMenuStrip contextMenu;
	private ToolStripMenuItem itemOne;
	private ToolStripMenuItem itemTwo;
	private ToolStripMenuItem itemThree;


	//------------------------------------------------------------------------------------------

	protected override void Dispose
		(bool disposing)
	{
		// Disposing the container also releases the context menu and its items.
		if (disposing && (this.components != null))
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}


	//==========================================================================================
	// Kod generowany, nie wolno go zmieniaæ w edytorze.
	//==========================================================================================

	#region Windows Form Designer generated code

	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		this.contextMenu = new ContextMenuStrip(this.components);
		this.itemOne = new ToolStripMenuItem();
		this.itemTwo = new ToolStripMenuItem();
		this.itemThree = new ToolStripMenuItem();
		this.contextMenu.SuspendLayout();
		this.SuspendLayout();
		// 
		// contextMenu
		// 
		this.contextMenu.Items.AddRange(new ToolStripItem[] {
			this.itemOne,
			this.itemTwo,
			this.itemThree});
		this.contextMenu.Name = StringResources.esp(563549945);
		this.contextMenu.Size = new System.Drawing.Size(168, 70);
		// 
		// itemOne
		// 
		this.itemOne.Name = "gen";
		this.itemOne.Size = new System.Drawing.Size(167, 22);
		this.itemOne.Text = StringResources.esp(563549911);
		this.itemOne.Click += new System.EventHandler(this.OnItemOneClick);
		// 
		// itemTwo
		// 
		this.itemTwo.Name = "gee";
		this.itemTwo.Size = new System.Drawing.Size(167, 22);
		this.itemTwo.Text = StringResources.esp(563549886);
		this.itemTwo.Click += new System.EventHandler(this.OnItemTwoClick);
		// 
		// itemThree
		// 
		this.itemThree.Name = "geb";
		this.itemThree.Size = new System.Drawing.Size(167, 22);
		this.itemThree.Text = StringResources.esp(563549827);
		this.itemThree.Click += new System.EventHandler(this.OnItemThreeClick);
		// 
		// RegionMenuControl
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.BackColor = Color.Transparent;
		this.Cursor = Cursors.Default;
		this.Name = StringResources.esp(563549804);
		this.Click += new System.EventHandler(this.OnControlClick);
		this.MouseMove += new MouseEventHandler(this.OnControlMouseMove);
		this.contextMenu.ResumeLayout(false);
		this.ResumeLayout(false);
	}
	#endregion
}
