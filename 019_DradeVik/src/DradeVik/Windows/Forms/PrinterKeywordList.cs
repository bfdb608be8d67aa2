/*
 * Tool window that lists print-template keywords, shows the description of the selected one and
 * appends it to the text of a control chosen by the caller. The dictionary maps keyword to
 * description, and its keys fill the list box in enumeration order. The owner must call
 * changeActiveControl with the target control before a keyword is inserted. Closing only hides the
 * window, so it can be shown again with its state kept.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DradeVik.Resources;

namespace DradeVik.Windows.Forms
{
	public class PrinterKeywordList : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox listBox_keywords;
		private System.Windows.Forms.Label label_description;
		private System.Windows.Forms.Button button_close;
		private System.Windows.Forms.Button button_addKeyword;

		private System.ComponentModel.Container components = null;
		private Form _parent;
		private System.Windows.Forms.Label label_beschriftung;
		private Control _ctrl;
	    private Dictionary<string, string> _keywords;

		public PrinterKeywordList(Form parent, Dictionary<string, string> keywordDictionary)
		{
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // _keywords must be assigned before initList, which reads it.
            _keywords = keywordDictionary;

			Icon = ResourceTPlusV3.symb_tachoplusv3;
			initList();

			_parent = parent;

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterKeywordList));
			this.listBox_keywords = new System.Windows.Forms.ListBox();
			this.button_close = new System.Windows.Forms.Button();
			this.button_addKeyword = new System.Windows.Forms.Button();
			this.label_description = new System.Windows.Forms.Label();
			this.label_beschriftung = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// listBox_keywords
			// 
			this.listBox_keywords.Location = new System.Drawing.Point(8, 8);
			this.listBox_keywords.Name = "listBox_keywords";
			this.listBox_keywords.Size = new System.Drawing.Size(216, 186);
			this.listBox_keywords.TabIndex = 0;
			this.listBox_keywords.SelectedIndexChanged += new System.EventHandler(this.listBox_keywords_SelectedIndexChanged);
			// 
			// button_close
			// 
			this.button_close.Image = global::DradeVik.Resources.ResourceTPlusV3.abmelden_20;
			this.button_close.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.button_close.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button_close.Location = new System.Drawing.Point(232, 200);
			this.button_close.Name = "button_close";
			this.button_close.Size = new System.Drawing.Size(248, 30);
			this.button_close.TabIndex = 1;
			this.button_close.Text = TextResources.GetText(525, "Schließen");
			this.button_close.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.button_close.Click += new System.EventHandler(this.button_close_Click);
			// 
			// button_addKeyword
			// 
			this.button_addKeyword.Image = ((System.Drawing.Image)(resources.GetObject("button_addKeyword.Image")));
			this.button_addKeyword.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.button_addKeyword.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button_addKeyword.Location = new System.Drawing.Point(8, 200);
			this.button_addKeyword.Name = "button_addKeyword";
			this.button_addKeyword.Size = new System.Drawing.Size(216, 30);
			this.button_addKeyword.TabIndex = 2;
			this.button_addKeyword.Text = TextResources.GetText(1495, "Schlüsselwort einfügen");
			this.button_addKeyword.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.button_addKeyword.Click += new System.EventHandler(this.button_addKeyword_Click);
			// 
			// label_description
			// 
			this.label_description.BackColor = System.Drawing.SystemColors.Info;
			this.label_description.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label_description.Location = new System.Drawing.Point(232, 24);
			this.label_description.Name = "label_description";
			this.label_description.Size = new System.Drawing.Size(248, 168);
			this.label_description.TabIndex = 3;
			// 
			// label_beschriftung
			// 
			this.label_beschriftung.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label_beschriftung.Location = new System.Drawing.Point(232, 8);
			this.label_beschriftung.Name = "label_beschriftung";
			this.label_beschriftung.Size = new System.Drawing.Size(248, 17);
			this.label_beschriftung.TabIndex = 4;
			this.label_beschriftung.Text = TextResources.GetText(531, "Beschreibung");
			// 
			// PrinterKeywordList
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(488, 238);
			this.ControlBox = false;
			this.Controls.Add(this.label_beschriftung);
			this.Controls.Add(this.label_description);
			this.Controls.Add(this.button_addKeyword);
			this.Controls.Add(this.button_close);
			this.Controls.Add(this.listBox_keywords);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PrinterKeywordList";
			this.Text = TextResources.GetText(1496, "Schlüsselwörter");
			this.Load += new System.EventHandler(this.PrinterKeywordList_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void initList()
		{
			this.listBox_keywords.Items.Clear();
            foreach (KeyValuePair<string, string> entry in _keywords)
			{
                this.listBox_keywords.Items.Add(entry.Key);
			}
		}
		
		private void button_close_Click(object sender, System.EventArgs e)
		{
            this.Hide();
		}

		private void insertKeyword(string keyword)
		{
			// Appends at the end of the text, not at the caret. Selecting the parent form and then
			// the control puts focus back on the target control after the click on this window.
			_ctrl.Text += keyword;

			_parent.Select();
			_ctrl.Select();
		}

		private void PrinterKeywordList_Load(object sender, System.EventArgs e)
		{
			// Selects the first keyword and fills the description at once, because setting
			// SelectedIndex before the window is shown may not yet show a description.
			this.listBox_keywords.SelectedIndex = 0;
			this.listBox_keywords_SelectedIndexChanged(sender, e);
		}

		private void listBox_keywords_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(listBox_keywords.SelectedItem != null)
				label_description.Text = _keywords[(string)listBox_keywords.SelectedItem];
		}

		private void button_addKeyword_Click(object sender, System.EventArgs e)
		{
			this.insertKeyword(this.listBox_keywords.Items[this.listBox_keywords.SelectedIndex].ToString());
		}

		public void changeActiveControl(Control ctrl )
		{
			// A null argument keeps the previous target.
			if(ctrl != null) _ctrl = ctrl;
		}

	}
}
