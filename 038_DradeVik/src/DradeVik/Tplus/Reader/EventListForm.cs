/*
 * Shows a list of reader events in a three-column list view and, beside it, a tree of public
 * property values for the selected rows. A caller fills the list through AttachList. Selecting
 * rows rebuilds the text from each row's Tag, clicking a column header re-sorts by that column's
 * text, and the button prints the same tree for the header object kept by AttachList.
 * showPublicProperty builds the tree by reflection and recurses into values whose property type
 * name starts with DradeVik.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using DradeVik.Tplus.Reader.DBAdapter;
using System.Reflection;
using System.Windows.Forms;

namespace DradeVik.Tplus.Reader
{
	public class EventListForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.RichTextBox richTextBox1;
		private System.Windows.Forms.ColumnHeader columnDateTime;
		private System.Windows.Forms.ColumnHeader columnEventType;
		private System.Windows.Forms.ColumnHeader columnEventSubType;
		private System.Windows.Forms.Button button1;
		/// <summary>
		/// Object printed by the Show Header button; it is only set from AttachList.
		/// </summary>
		private object header;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public EventListForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			listView1.SelectedIndexChanged += new EventHandler(listView1_SelectedIndexChanged);
		}

		public void AttachList(ArrayList el, object header)
		{
			// A null header leaves any earlier header in place and disables the button instead.
			if (header != null) this.header = header;
			else button1.Enabled = false;

			// Each element must be a ReaderEvent or the foreach cast throws; the row keeps the
			// event in Tag so a later selection can print it.
			foreach (ReaderEvent e in el) 
			{			
				String[] arr = new String[3];
				arr[0] = e.Dbevent.DateTime.ToString();
				arr[1] = e.Dbevent.EventType.ToString();
				arr[2] = e.Dbevent.EventSubType.ToString();

				ListViewItem itm = new ListViewItem(arr);
				itm.Tag = e;
				listView1.Items.Add (itm);
			}

			// Removing before adding keeps a single ColumnClick handler however often AttachList
			// is called.
			listView1.ColumnClick -= new ColumnClickEventHandler (ColumnClick);
			listView1.ColumnClick += new ColumnClickEventHandler (ColumnClick);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.richTextBox1 = new System.Windows.Forms.RichTextBox();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnDateTime = new System.Windows.Forms.ColumnHeader();
			this.columnEventType = new System.Windows.Forms.ColumnHeader();
			this.columnEventSubType = new System.Windows.Forms.ColumnHeader();
			this.button1 = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.Controls.Add(this.richTextBox1);
			this.panel1.Controls.Add(this.splitter1);
			this.panel1.Controls.Add(this.listView1);
			this.panel1.Location = new System.Drawing.Point(7, 42);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(873, 582);
			this.panel1.TabIndex = 4;
			// 
			// richTextBox1
			// 
			this.richTextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.richTextBox1.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.richTextBox1.Location = new System.Drawing.Point(363, 0);
			this.richTextBox1.Name = "richTextBox1";
			this.richTextBox1.Size = new System.Drawing.Size(510, 582);
			this.richTextBox1.TabIndex = 2;
			this.richTextBox1.Text = "Select Event from the Event list to view details ";
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(360, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 582);
			this.splitter1.TabIndex = 1;
			this.splitter1.TabStop = false;
			// 
			// listView1
			// 
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.columnDateTime,
																						this.columnEventType,
																						this.columnEventSubType});
			this.listView1.Dock = System.Windows.Forms.DockStyle.Left;
			this.listView1.FullRowSelect = true;
			this.listView1.Location = new System.Drawing.Point(0, 0);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(360, 582);
			this.listView1.TabIndex = 0;
			this.listView1.View = System.Windows.Forms.View.Details;
			// 
			// columnDateTime
			// 
			this.columnDateTime.Text = "DateTime";
			this.columnDateTime.Width = 111;
			// 
			// columnEventType
			// 
			this.columnEventType.Text = "EventType";
			this.columnEventType.Width = 83;
			// 
			// columnEventSubType
			// 
			this.columnEventSubType.Text = "EventSubType";
			this.columnEventSubType.Width = 162;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(8, 8);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(88, 23);
			this.button1.TabIndex = 5;
			this.button1.Text = "Show Header";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// EventListForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(888, 630);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.panel1);
			this.Name = "EventListForm";
			this.Text = "EventListForm";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void listView1_SelectedIndexChanged(object sender, EventArgs e)
		{
			richTextBox1.Text = string.Format ("Item Details:");

			foreach (ListViewItem itm in listView1.SelectedItems) {
				// Every selected row appends its own block, so a multi-select shows all of them
				// one after another.
				richTextBox1.Text += string.Format("\n\nFields info: {0}", showPublicProperty ((ReaderEvent)itm.Tag, ""));
			}
		}

		private string showPublicProperty (object obj, string indent)
		{
			string result = "";

			// Each nesting adds two characters of indent, so levels at 0 to 10 characters print
			// and a sixth nested call, at 12 characters, returns empty; this also bounds cycles
			// between objects.
			if (indent.Length > 10) return result;

			BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly;
			
			// Counted down per property so the last one gets the └─ branch and its children get
			// blank indent instead of a │ rail.
			int totalChilds = obj.GetType ().GetProperties (flags).Length;
			
			foreach (PropertyInfo prop in obj.GetType ().GetProperties (flags)) {
				totalChilds--;
				// A getter that throws drops its own line; a null DradeVik-typed value prints its
				// line, then the nested GetType throws and is caught here, leaving no children.
				try {
					result += string.Format ("\n{0}{1}{2}: \"{3}\"", indent, (totalChilds == 0) ? "└─" : "├─", prop.Name, prop.GetValue (obj, null));
					// PropertyInfo.ToString begins with the property type name, so only DradeVik
					// types are expanded.
					if (prop.ToString().StartsWith("DradeVik")) {
						result += showPublicProperty (prop.GetValue (obj, null), indent+((totalChilds == 0) ? "  " : "│ "));
					}
				} catch (Exception ) {}
			}
			
			return result;
		}

		/// <summary>
		/// This is the method that will be called when the sorting of the ListView is needed.
		/// </summary>
		private void ColumnClick (object o, ColumnClickEventArgs e) 
		{
			// Set the ListViewItemSorter property to a new ListViewItemComparer 
			// object. Setting this property immediately sorts the 
			// ListView using the ListViewItemComparer object.
			listView1.ListViewItemSorter = new ListViewItemComparer (e.Column);
			listView1.Sort();
		}

		// Implements the manual sorting of items by columns.
		class ListViewItemComparer : IComparer 
		{
			private int col;
			public ListViewItemComparer() 
			{
				col = 0;
			}
			public ListViewItemComparer(int column) 
			{
				col = column;
			}
			public int Compare(object x, object y) 
			{
				// Compares display text, so the DateTime column sorts as strings rather than by
				// time, and the order is always ascending.
				return String.Compare(((ListViewItem)x).SubItems[col].Text, ((ListViewItem)y).SubItems[col].Text);
			}
		}

		private void button1_Click(object sender, EventArgs e)
		{
			richTextBox1.Text = string.Format ("Item Header: {0}", showPublicProperty (header, ""));
		}
	}
}
