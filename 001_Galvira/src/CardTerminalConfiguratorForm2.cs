/*
 * A Windows Forms dialog lists the card terminal configurations held in a CardTerminalRegistry,
 * shows details for the selected entry, and lets the user add, edit, delete, rename, enable or
 * disable entries and switch their options. The constructor loads icons and text resources, builds
 * the controls and adds the list columns; the Load event then fills the list and sets the buttons
 * and details. Each change handler updates the registry, saves it in most cases, and then
 * refreshes the view through _RefillListView, _UpdateButtons and _UpdateDetails. The selected row
 * is matched to its configuration by the item's Text, which is the assigned name used as the
 * registry key.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Galvira.SmartCard;


namespace Galvira
{
	/// <summary>
	/// This is the graphic user interface form for managing the list of
	/// card readers (card terminals) known to the Galvira SmartCard API.
	/// </summary>
	public class CardTerminalConfiguratorForm2 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Owns the state image list so Dispose can release it together with the form.
		/// </summary>
		private IContainer m_aComponentContainer;
		private Icon m_aCardTerminalClass2Icon;
		private Icon m_aBigInfoIcon;
		private Icon m_aBigWarningIcon;
		private Icon m_aBigCriticalIcon;
		private Icon m_aTinyWarningIcon;
		private Icon m_aTinyCriticalIcon;
		private ResourceManager m_aTextResource;
		private ResourceManager m_aImageResource;
		private CardTerminalRegistry m_aRegistry;
		/// <summary>
		/// One CT-API dialog instance serves both Add and Edit, and it is disposed together with
		/// this form.
		/// </summary>
		private CtApiConfiguratorForm2 m_aCtApiForm;
		/// <summary>
		/// Holds the warning icon at index 0 and the critical icon at index 1, and _SetItemState
		/// depends on that order.
		/// </summary>
		private ImageList m_aStateImageList;
		/// <summary>
		/// Makes the DPI scaling of the columns run only once, although _RefillListView runs after
		/// every change.
		/// </summary>
		private bool m_bColumnsScaled;

		private IContainer components;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.GroupBox m_aDetailsGroupBox;
		private System.Windows.Forms.ListView m_aRegistryListView;
		private System.Windows.Forms.Panel panelBottom;
		private System.Windows.Forms.Panel panelButton;
		private System.Windows.Forms.Button button_close;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.CheckBox m_aUseMCardCheckBox;
		private System.Windows.Forms.CheckBox m_aUseSecurePinCheckBox;
		private System.Windows.Forms.CheckBox m_aEnabledCheckBox;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.PictureBox m_aIconPictureBox;
		private System.Windows.Forms.Button m_aDeleteButton;
		private System.Windows.Forms.Button m_aEditButton;
		private System.Windows.Forms.Button m_aAddCtApiButton;
		private System.Windows.Forms.Label m_aRegistryLabel;
		private System.Windows.Forms.PictureBox m_aStatusPictureBox;
		private System.Windows.Forms.Label m_aStatusLabel;

		/// <summary>
		/// Callers pass 0xFFFFFFFF, which is -1 and asks Windows for the simple beep used to reject
		/// an action.
		/// </summary>
		[DllImport("user32.dll")]
		private static extern bool MessageBeep(int nBeepType);
		/// <summary>
		/// Constructs a new CardTerminalConfiguratorForm2 instance.
		/// This is the graphic user interface form for managing the list
		/// of card readers (card terminals) known to the Galvira
		/// SmartCard API.
		/// </summary>
		/// <param name="aRegistry">The card terminal registry object.</param>
		public
		CardTerminalConfiguratorForm2(CardTerminalRegistry aRegistry)
			: base()
		{
			// InitResources must run first because InitStateImageList adds the tiny icons it
			// loads. InitColumnHeaders must come after InitializeComponent, which creates the list
			// view.
			InitResources();
			m_aRegistry = aRegistry;
			m_aCtApiForm = new CtApiConfiguratorForm2();

			InitStateImageList();

			InitializeComponent();
			InitColumnHeaders();

			m_aIconPictureBox.Image = m_aCardTerminalClass2Icon.ToBitmap();
			m_aRegistryListView.StateImageList = m_aStateImageList;
		}
		/// <summary>
		/// Multiplies each column width by the factor and rounds the result, so a 160 pixel column
		/// at factor 1.25 becomes 200.
		/// </summary>
		public static
		void
		ScaleListViewColumns(ListView listview,
				float width)
		{
			foreach (ColumnHeader c in listview.Columns)
			{
				c.Width = (int)Math.Round(c.Width * width);
			}
		}
		private
		void
		InitColumnHeaders()
		{
			// These widths are for 96 DPI; _RefillListView scales them to the screen DPI on its
			// first run.
			ColumnHeader cha = new ColumnHeader();
			cha.Text = "Name"; //$NON-NLS-1$
			cha.Width = 160;
			ColumnHeader chb = new ColumnHeader();
			chb.Text = "Type"; //$NON-NLS-1$
			chb.Width = 52;
			ColumnHeader chc = new ColumnHeader();
			chc.Text = "PIN pad"; //$NON-NLS-1$
			chc.Width = 52;
			ColumnHeader chd = new ColumnHeader();
			chd.Text = "CT-API"; //$NON-NLS-1$
			chd.Width = 130;
			ColumnHeader che = new ColumnHeader();
			che.Text = "Port"; //$NON-NLS-1$
			che.Width = 34;
			m_aRegistryListView.Columns.AddRange(
				new ColumnHeader[] { cha,
				               chb,
				               chc,
				               chd,
				               che });
		}
		private
		void
		InitResources()
		{
			m_aImageResource = new
					ResourceManager("Galvira.Images",
					Assembly.GetExecutingAssembly());
			m_aTextResource = new
					ResourceManager("Galvira.Text",
					Assembly.GetExecutingAssembly());

			m_aCardTerminalClass2Icon = (Icon)
				m_aImageResource.GetObject
				("CardTerminalClass2_32x32");
			m_aBigInfoIcon = (Icon)
				m_aImageResource.GetObject("BigInfo");
			m_aBigWarningIcon = (Icon)
				m_aImageResource.GetObject("BigWarning");
			m_aBigCriticalIcon = (Icon)
				m_aImageResource.GetObject("BigCritical");
			m_aTinyWarningIcon = (Icon)
				m_aImageResource.GetObject("Warning");
			m_aTinyCriticalIcon = (Icon)
				m_aImageResource.GetObject("Critical");
		}
		private
		void
		InitStateImageList()
		{
			m_aComponentContainer = new Container();

			m_aStateImageList = new ImageList(m_aComponentContainer);
			m_aStateImageList.ImageSize = new Size(16, 16);
			// Warning is a triangle with a "!"
			m_aStateImageList.Images.Add(m_aTinyWarningIcon);
			// Critical is a round cicle with an "i"
			m_aStateImageList.Images.Add(m_aTinyCriticalIcon);
		}
		/// <summary>
		/// Maps a terminal type to its Type column label. Other and any unlisted value get the
		/// localized text.
		/// </summary>
		private
		string
		_GetTypeString(CardTerminalType aCtType)
		{
			switch (aCtType)
			{
			case CardTerminalType.CtApi:
				return "CT-API"; //$NON-NLS-1$
			case CardTerminalType.PcSc:
				return "PC/SC"; //$NON-NLS-1$
			case CardTerminalType.MCard:
				return "MCARD"; //$NON-NLS-1$
			case CardTerminalType.Other:
			default:
				return m_aTextResource.GetString("CtCfgOtherType"); //$NON-NLS-1$
			}
		}
		/// <summary>
		/// Only CT-API entries have CT-API settings, which are parsed from the Config string. Any
		/// other type returns null, and the DLL and Port columns stay empty.
		/// </summary>
		private
		CardCtApiConfig
		_GetCtApiConfig(CardTerminalConfig aCtConfig)
		{
			CardCtApiConfig aCtApiConfig;

			if (aCtConfig.Type == CardTerminalType.CtApi)
			{
				aCtApiConfig = new CardCtApiConfig();
				aCtApiConfig.Load(aCtConfig.Config);
			}
			else
			{
				aCtApiConfig = null;
			}

			return aCtApiConfig;
		}
		private
		CardTerminalConfig
		_GetSelected()
		{
			// Needs exactly one selected item, otherwise it beeps and returns null. It looks the
			// entry up by the item's first column text, which is the assigned name.
			if (m_aRegistryListView.SelectedItems.Count != 1)
			{
				MessageBeep(unchecked((int) 0xFFFFFFFF));

				return null;
			}

			return m_aRegistry.GetRegistered(
					m_aRegistryListView.SelectedItems[0].Text);
		}

		// We can't use overlay icons, as in the TreeView because ListView
		// didn't add that functionality until .NET 2.0 with the group
		// feature.
		private
		void
		_SetItemState(ListViewItem lvi,
			CardTerminalConfig aCtConfig)
		{
			// Chooses the icon: an enabled entry with ErrorInfo gets 0 (warning), a disabled entry
			// gets 1 (critical), and an enabled entry without error gets none. Invalidating the
			// item's bounds repaints it.
			lvi.StateImageIndex = -1;

			if (aCtConfig.Enabled)
			{
				// Warning is a triangle with a "!"
				if (aCtConfig.ErrorInfo != null)
					lvi.StateImageIndex = 0;
				// Critical is a round cicle with an "i"
			}
			else
			{
				lvi.StateImageIndex = 1;
			}

			Rectangle r = lvi.Bounds;

			m_aRegistryListView.Invalidate(r);
		}
		private
		void
		_SetItemUseSecurePin(ListViewItem lvi,
			CardTerminalConfig aCtConfig)
		{
			// Subitem 2 is the PIN pad column, which is left empty when the item is built and
			// filled here.
			lvi.SubItems[2].Text = aCtConfig.UseSecurePin ?
				m_aTextResource.GetString("CtCfgEnabled"):
				m_aTextResource.GetString("CtCfgDisabled");
		}
		private
		void
		_RefillListView()
		{
			// BeginUpdate and EndUpdate keep the list from repainting row by row during the
			// rebuild.
			m_aRegistryListView.BeginUpdate();

			if (!m_bColumnsScaled)
			{
				using (Graphics g = CreateGraphics()) 
				{
					// Converts the screen DPI to a factor of 96; for example 120 DPI gives 1.25
					// and 96 DPI leaves the widths unchanged.
					float dpiX = g.DpiX / 96.0f;
					ScaleListViewColumns(m_aRegistryListView, dpiX);
				};
				m_bColumnsScaled = true;
			}

			// Clearing the items also clears the selection, so callers run _UpdateButtons and
			// _UpdateDetails afterwards to match.
			m_aRegistryListView.Items.Clear();

			foreach (CardTerminalConfig aCtConfig in m_aRegistry)
			{
				CardCtApiConfig aCtApiConfig;

				aCtApiConfig = _GetCtApiConfig(aCtConfig);

				ListViewItem lvi = new ListViewItem
						(new String[] {
							aCtConfig.AssignedName,
							_GetTypeString
							(aCtConfig.Type),
							"", // Use secure PIN
							(aCtApiConfig != null) ?
							Path.GetFileName
							(aCtApiConfig.CtApiDll) :
							null,
							(aCtApiConfig != null) ?
							aCtApiConfig.
							CtApiPort.ToString() :
							null});
				// The item is added to the list first, so that _SetItemState can read its bounds
				// inside the list view.
				m_aRegistryListView.Items.Add(lvi);
				_SetItemState(lvi, aCtConfig);
				_SetItemUseSecurePin(lvi, aCtConfig);
			}

			m_aRegistryListView.EndUpdate();
		}
		private
		void
		_UpdateButtons()
		{
			// Edit is enabled only for CT-API entries, because the only editing dialog is the
			// CT-API one. Delete is enabled for any single selection.
			if (m_aRegistryListView.SelectedItems.Count == 1)
			{
				CardTerminalType aType = _GetSelected().Type;
				m_aEditButton.Enabled = 
					aType == CardTerminalType.CtApi;
				m_aDeleteButton.Enabled = true;
			}
			else
			{
				m_aEditButton.Enabled = false;
				m_aDeleteButton.Enabled = false;
			}
		}
		private
		void
		_UpdateDetails()
		{
			CardTerminalConfig aCtConfig;
			// ToBitmap makes a new bitmap each time, so the previous status image is disposed
			// before it is replaced.
			Image aOldStatusImage = m_aStatusPictureBox.Image;
			m_aStatusPictureBox.Image = null;
			if (aOldStatusImage != null)
			{
				aOldStatusImage.Dispose();
			}
			if (m_aRegistryListView.SelectedItems.Count == 1)
			{
				aCtConfig = _GetSelected();

				m_aDetailsGroupBox.Enabled = true;
				m_aDetailsGroupBox.Text = aCtConfig.AssignedName;
				m_aEnabledCheckBox.Checked = aCtConfig.Enabled;
				m_aUseSecurePinCheckBox.Checked =
					aCtConfig.UseSecurePin;
				// Starts disabled and is enabled below only when the created terminal implements
				// ICardTerminalClass2.
				m_aUseSecurePinCheckBox.Enabled = false;
				m_aUseMCardCheckBox.Checked =
					(aCtConfig.Type ==
					 CardTerminalType.MCard);
				// The MCARD option can be changed only for MCard and PC/SC entries, and its check
				// shows whether the type is MCard.
				m_aUseMCardCheckBox.Enabled =
					(aCtConfig.Type ==
					 CardTerminalType.MCard) ||
					(aCtConfig.Type ==
					 CardTerminalType.PcSc);

				if (aCtConfig.Enabled)
				{
					// Creates the terminal to find out whether it is ready. A non-null terminal is
					// disposed by the using block; a null result shows the warning icon with the
					// entry's ErrorInfo.
					ICardTerminal aCardTerminal =
						aCtConfig.Create();
					if (aCardTerminal != null)
					{
						using (aCardTerminal)
						{
						m_aStatusPictureBox.Image =
							m_aBigInfoIcon.ToBitmap();
						m_aStatusLabel.Text =
							aCardTerminal.InternalName +
							"\n" +
							m_aTextResource.GetString
							("CtCfgStatusReady");

						if (aCardTerminal is
							ICardTerminalClass2)
						{
							m_aUseSecurePinCheckBox.
								Enabled = true;
						}
						} // using
					}
					// Warning is a triangle with a "!"
					else
					{
						m_aStatusPictureBox.Image =
							m_aBigWarningIcon.ToBitmap();
						m_aStatusLabel.Text =
							aCtConfig.ErrorInfo;
					}
				}
				else
				{
					m_aStatusPictureBox.Image =
						m_aBigCriticalIcon.ToBitmap();
					m_aStatusLabel.Text =
						m_aTextResource.GetString
						("CtCfgStatusDisabled");
				}

				// Reapplies the row's state icon so it matches the Enabled and ErrorInfo values
				// just read.
				if (m_aRegistryListView.SelectedItems.Count == 1)
				{
					_SetItemState(
						m_aRegistryListView.SelectedItems[0],
						aCtConfig);
				}
			}
			else
			{
				// With no single selection, the details area is cleared and disabled and shows the
				// prompt text.
				m_aDetailsGroupBox.Text = null;
				m_aDetailsGroupBox.Enabled = false;
				m_aEnabledCheckBox.Checked = false;
				m_aUseSecurePinCheckBox.Checked = false;
				m_aUseMCardCheckBox.Checked = false;
				m_aStatusPictureBox.Image = null;
				m_aStatusLabel.Text =
					m_aTextResource.GetString
					("CtCfgStatusClick");
			}
		}
		private
		void
		CardTerminalConfiguratorFormLoad(object sender,
					EventArgs e)
		{
			// Fills the list first, because the button and detail updates read its selection.
			_RefillListView();
			_UpdateButtons();
			_UpdateDetails();
		}
		private
		void
		AddCtApiButtonClick(object sender,
			EventArgs e)
		{
			_AddConfig(m_aCtApiForm);
		}
		private
		void
		EditButtonClick(object sender,
			EventArgs e)
		{
			CardTerminalConfig aCtConfig;

			aCtConfig = _GetSelected();

			if (aCtConfig == null)
			{
				MessageBeep(unchecked((int) 0xFFFFFFFF));

				return;
			}

			CtApiConfiguratorForm2 aConfigForm = null;

			if (aCtConfig.Type == CardTerminalType.CtApi)
			{
				aConfigForm = m_aCtApiForm;
			}

			// Only CT-API entries have a dialog. When the dialog returns OK the registry is saved
			// and the whole view is rebuilt.
			if (aConfigForm != null &&
				aConfigForm.EditConfig(this, aCtConfig) ==
				DialogResult.OK)
			{
				m_aRegistry.SaveRegistry();

				_RefillListView();
				_UpdateButtons();
				_UpdateDetails();
			}
		}
		private
		void
		DeleteButtonClick(object sender,
			EventArgs e)
		{
			CardTerminalConfig aCtConfig;

			aCtConfig = _GetSelected();

			if (aCtConfig != null)
			{
				// Removes the entry from the registry and rebuilds the view, which leaves nothing
				// selected.
				m_aRegistry.Revoke(aCtConfig);

				_RefillListView();
				_UpdateButtons();
				_UpdateDetails();
			}
		}
		private
		void
		RegistryListViewSelectedIndexChanged(object sender,
				EventArgs e)
		{
			_UpdateButtons();
			_UpdateDetails();
		}
		private
		void
		RegistryListViewAfterLabelEdit(object sender,
				LabelEditEventArgs leea)
		{
			// Label is null when the edit ends with no change, and then nothing happens. A name
			// already in the registry beeps and cancels the edit. Otherwise the fields are copied
			// into a new configuration under the new name, and the old one is revoked before the
			// new one is registered, because the name is the registry key.
			CardTerminalConfig aCtConfigOld = _GetSelected();

			if (leea.Label != null)
			{
				if (m_aRegistry.IsRegistered(leea.Label))
				{
					MessageBeep(unchecked((int) 0xFFFFFFFF));

					leea.CancelEdit = true;
				}
				else
				{
					CardTerminalConfig aCtConfigNew;
					aCtConfigNew = new CardTerminalConfig
							(leea.Label);
					aCtConfigNew.AssemblyName =
						aCtConfigOld.AssemblyName;
					aCtConfigNew.ClassName =
						aCtConfigOld.ClassName;
					aCtConfigNew.Enabled =
						aCtConfigOld.Enabled;
					aCtConfigNew.UseSecurePin =
						aCtConfigOld.UseSecurePin;
					aCtConfigNew.Config =
						aCtConfigOld.Config;
					m_aRegistry.Revoke(aCtConfigOld);
					m_aRegistry.Register(aCtConfigNew);
				}
			}
		}
		private
		void
		EnabledCheckBox_Click(object sender,
			EventArgs e)
		{
			// Acts only when the checkbox differs from the stored value. It saves, then refreshes
			// the details, which probes the terminal again and updates the row icon.
			if (m_aRegistryListView.SelectedItems.Count == 1)
			{
				CardTerminalConfig aCtConfig;

				aCtConfig = _GetSelected();
				if (aCtConfig != null &&
				    (aCtConfig.Enabled !=
				     m_aEnabledCheckBox.Checked))
				{
					aCtConfig.Enabled =
						m_aEnabledCheckBox.Checked;
					m_aRegistry.SaveRegistry();

					_UpdateDetails();
				}
			}
		}
		private
		void
		UseSecurePinCheckBox_Click(object sender,
			EventArgs e)
		{
			if (m_aRegistryListView.SelectedItems.Count == 1)
			{
				CardTerminalConfig aCtConfig;

				aCtConfig = _GetSelected();
				if (aCtConfig != null &&
				    (aCtConfig.UseSecurePin !=
				     m_aUseSecurePinCheckBox.Checked))
				{
					aCtConfig.UseSecurePin =
						m_aUseSecurePinCheckBox.Checked;
					// Updates the PIN pad column directly, because a full refill is not needed for
					// this one field.
					_SetItemUseSecurePin(
						m_aRegistryListView.
						SelectedItems[0],
						aCtConfig);

					m_aRegistry.SaveRegistry();
				}
			}
		}
		private
		void
		UseMCardCheckBox_Click(object sender,
			EventArgs e)
		{
			if (m_aRegistryListView.SelectedItems.Count == 1)
			{
				CardTerminalConfig aCtConfig;

				aCtConfig = _GetSelected();
				if (aCtConfig != null)
				{
					// The checkbox switches the implementation class between the MCARD terminal
					// and the PC/SC terminal. AssemblyName is cleared in both cases.
					if (m_aUseMCardCheckBox.Checked)
					{
						aCtConfig.ClassName =
							"Galvira.SmartCard."+
							"MCard.MCardCardTerminal";
						aCtConfig.AssemblyName = null;
					}
					else
					{
						aCtConfig.ClassName =
							"Galvira.SmartCard."+
							"CardPcScTerminal";
						aCtConfig.AssemblyName = null;
					}
					m_aRegistry.SaveRegistry();

					_RefillListView();
				}
			}
		}

		private
		void
		_AddConfig(CtApiConfiguratorForm2 aConfigForm)
		{
			CardTerminalConfig aCtConfig;

			// A null result from NewConfig leaves the registry and the view unchanged.
			aCtConfig = aConfigForm.NewConfig(this);

			if (aCtConfig != null)
			{
				m_aRegistry.Register(aCtConfig);

				_RefillListView();
				_UpdateDetails();
			}
		}
		private
		void
		button_close_Click(object sender,
			EventArgs e)
		{
			Close();
		}




		protected
		override
		void
		Dispose(bool disposing)
		{
			// Disposes the designer components, the image list container and the reused CT-API
			// dialog, and only when disposing is true.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				if (m_aComponentContainer != null)
				{
					m_aComponentContainer.Dispose();
				}
				if (m_aCtApiForm != null)
				{
					m_aCtApiForm.Dispose();
				}
			}
			base.Dispose(disposing);
		}


		
		/// <summary>
		/// Builds a header row, the list and a button row in a table, with a details group and a
		/// close button docked below it. It also wires every event handler. The list sorts by name,
		/// allows one selection and allows editing labels in place.
		/// </summary>
		private
		void
		InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(Galvira.CardTerminalConfiguratorForm2));
			this.panel1 = new System.Windows.Forms.Panel();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.m_aDeleteButton = new System.Windows.Forms.Button();
			this.m_aEditButton = new System.Windows.Forms.Button();
			this.m_aAddCtApiButton = new System.Windows.Forms.Button();
			this.m_aRegistryListView = new System.Windows.Forms.ListView();
			this.panel2 = new System.Windows.Forms.Panel();
			this.m_aRegistryLabel = new System.Windows.Forms.Label();
			this.m_aIconPictureBox = new System.Windows.Forms.PictureBox();
			this.panelBottom = new System.Windows.Forms.Panel();
			this.m_aDetailsGroupBox = new System.Windows.Forms.GroupBox();
			this.m_aStatusLabel = new System.Windows.Forms.Label();
			this.m_aStatusPictureBox = new System.Windows.Forms.PictureBox();
			this.m_aUseMCardCheckBox = new System.Windows.Forms.CheckBox();
			this.m_aUseSecurePinCheckBox = new System.Windows.Forms.CheckBox();
			this.m_aEnabledCheckBox = new System.Windows.Forms.CheckBox();
			this.panelButton = new System.Windows.Forms.Panel();
			this.button_close = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_aIconPictureBox)).BeginInit();
			this.panelBottom.SuspendLayout();
			this.m_aDetailsGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_aStatusPictureBox)).BeginInit();
			this.panelButton.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			//
			this.panel1.Controls.Add(this.tableLayoutPanel1);
			this.panel1.Controls.Add(this.panelBottom);
			this.panel1.Controls.Add(this.panelButton);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(652, 521);
			this.panel1.TabIndex = 0;
			// 
			// tableLayoutPanel1
			//
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(
				new System.Windows.Forms.ColumnStyle(
					System.Windows.Forms.SizeType.Percent,
					100F));
			this.tableLayoutPanel1.Controls.Add(this.panel3, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.m_aRegistryListView, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 3;
			this.tableLayoutPanel1.RowStyles.Add(
				new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(
				new System.Windows.Forms.RowStyle(
					System.Windows.Forms.SizeType.Percent,
					100F));
			this.tableLayoutPanel1.RowStyles.Add(
				new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.Size = new System.Drawing.Size(652, 352);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// panel3
			//
			this.panel3.Controls.Add(this.m_aDeleteButton);
			this.panel3.Controls.Add(this.m_aEditButton);
			this.panel3.Controls.Add(this.m_aAddCtApiButton);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(3, 319);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(646, 30);
			this.panel3.TabIndex = 3;
			// 
			// m_aDeleteButton
			//
			this.m_aDeleteButton.Anchor =
                System.Windows.Forms.AnchorStyles.Top |
                System.Windows.Forms.AnchorStyles.Right;
			this.m_aDeleteButton.Location = new System.Drawing.Point(562, 3);
			this.m_aDeleteButton.Name = "m_aDeleteButton";
			this.m_aDeleteButton.Size = new System.Drawing.Size(75, 23);
			this.m_aDeleteButton.TabIndex = 2;
			this.m_aDeleteButton.Text = "Delete"; //$NON-NLS-1$
			this.m_aDeleteButton.UseVisualStyleBackColor = true;
			this.m_aDeleteButton.Click += new System.EventHandler(DeleteButtonClick);
			// 
			// m_aEditButton
			//
			this.m_aEditButton.Anchor =
                System.Windows.Forms.AnchorStyles.Top |
                System.Windows.Forms.AnchorStyles.Right;
			this.m_aEditButton.Location = new System.Drawing.Point(481, 3);
			this.m_aEditButton.Name = "m_aEditButton";
			this.m_aEditButton.Size = new System.Drawing.Size(75, 23);
			this.m_aEditButton.TabIndex = 1;
			this.m_aEditButton.Text = "Edit"; //$NON-NLS-1$
			this.m_aEditButton.UseVisualStyleBackColor = true;
			this.m_aEditButton.Click += new System.EventHandler(EditButtonClick);
			// 
			// m_aAddCtApiButton
			//
			this.m_aAddCtApiButton.Anchor =
                System.Windows.Forms.AnchorStyles.Top |
                System.Windows.Forms.AnchorStyles.Right;
			this.m_aAddCtApiButton.Location = new System.Drawing.Point(321, 3);
			this.m_aAddCtApiButton.Name = "m_aAddCtApiButton";
			this.m_aAddCtApiButton.Size = new System.Drawing.Size(120, 23);
			this.m_aAddCtApiButton.TabIndex = 0;
			this.m_aAddCtApiButton.Text = "Add CT-API..."; //$NON-NLS-1$
			this.m_aAddCtApiButton.UseVisualStyleBackColor = true;
			this.m_aAddCtApiButton.Click += new System.EventHandler(AddCtApiButtonClick);
			// 
			// m_aRegistryListView
			//
			this.m_aRegistryListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_aRegistryListView.FullRowSelect = true;
			this.m_aRegistryListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.m_aRegistryListView.HideSelection = false;
			this.m_aRegistryListView.LabelEdit = true;
			this.m_aRegistryListView.Location = new System.Drawing.Point(3, 38);
			this.m_aRegistryListView.MultiSelect = false;
			this.m_aRegistryListView.Name = "m_aRegistryListView";
			this.m_aRegistryListView.Size = new System.Drawing.Size(646, 275);
			this.m_aRegistryListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.m_aRegistryListView.TabIndex = 1;
			this.m_aRegistryListView.UseCompatibleStateImageBehavior = false;
			this.m_aRegistryListView.View = System.Windows.Forms.View.Details;
			this.m_aRegistryListView.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(RegistryListViewAfterLabelEdit);
			this.m_aRegistryListView.SelectedIndexChanged += new System.EventHandler(RegistryListViewSelectedIndexChanged);
			// 
			// panel2
			//
			this.panel2.Controls.Add(this.m_aRegistryLabel);
			this.panel2.Controls.Add(this.m_aIconPictureBox);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(3, 3);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(646, 29);
			this.panel2.TabIndex = 2;
			// 
			// m_aRegistryLabel
			//
			this.m_aRegistryLabel.Anchor =
                System.Windows.Forms.AnchorStyles.Top |
                System.Windows.Forms.AnchorStyles.Bottom |
                System.Windows.Forms.AnchorStyles.Left |
                System.Windows.Forms.AnchorStyles.Right;
			this.m_aRegistryLabel.Location = new System.Drawing.Point(93, 6);
			this.m_aRegistryLabel.Name = "m_aRegistryLabel";
			this.m_aRegistryLabel.Size = new System.Drawing.Size(544, 13);
			this.m_aRegistryLabel.TabIndex = 1;
			this.m_aRegistryLabel.Text = "The following card readers are configured for use with the Galvira SmartCard API."; //$NON-NLS-1$
			// 
			// m_aIconPictureBox
			//
			this.m_aIconPictureBox.Location = new System.Drawing.Point(9, 1);
			this.m_aIconPictureBox.Name = "m_aIconPictureBox";
			this.m_aIconPictureBox.Size = new System.Drawing.Size(54, 29);
			this.m_aIconPictureBox.TabIndex = 0;
			this.m_aIconPictureBox.TabStop = false;
			// 
			// panelBottom
			//
			this.panelBottom.Controls.Add(this.m_aDetailsGroupBox);
			this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelBottom.Location = new System.Drawing.Point(0, 352);
			this.panelBottom.Name = "panelBottom";
			this.panelBottom.Size = new System.Drawing.Size(652, 130);
			this.panelBottom.TabIndex = 3;
			// 
			// m_aDetailsGroupBox
			//
			this.m_aDetailsGroupBox.Controls.Add(this.m_aStatusLabel);
			this.m_aDetailsGroupBox.Controls.Add(this.m_aStatusPictureBox);
			this.m_aDetailsGroupBox.Controls.Add(this.m_aUseMCardCheckBox);
			this.m_aDetailsGroupBox.Controls.Add(this.m_aUseSecurePinCheckBox);
			this.m_aDetailsGroupBox.Controls.Add(this.m_aEnabledCheckBox);
			this.m_aDetailsGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_aDetailsGroupBox.Location = new System.Drawing.Point(0, 0);
			this.m_aDetailsGroupBox.Name = "m_aDetailsGroupBox";
			this.m_aDetailsGroupBox.Size = new System.Drawing.Size(652, 130);
			this.m_aDetailsGroupBox.TabIndex = 0;
			this.m_aDetailsGroupBox.TabStop = false;
			// 
			// m_aStatusLabel
			//
			this.m_aStatusLabel.AutoSize = true;
			this.m_aStatusLabel.Location = new System.Drawing.Point(67, 19);
			this.m_aStatusLabel.Name = "m_aStatusLabel";
			this.m_aStatusLabel.Size = new System.Drawing.Size(222, 13);
			this.m_aStatusLabel.TabIndex = 4;
			this.m_aStatusLabel.Text = "Click on card terminal above to see its details."; //$NON-NLS-1$
			// 
			// m_aStatusPictureBox
			//
			this.m_aStatusPictureBox.Location = new System.Drawing.Point(6, 19);
			this.m_aStatusPictureBox.Name = "m_aStatusPictureBox";
			this.m_aStatusPictureBox.Size = new System.Drawing.Size(42, 30);
			this.m_aStatusPictureBox.TabIndex = 3;
			this.m_aStatusPictureBox.TabStop = false;
			// 
			// m_aUseMCardCheckBox
			//
			this.m_aUseMCardCheckBox.AutoSize = true;
			this.m_aUseMCardCheckBox.Location = new System.Drawing.Point(22, 101);
			this.m_aUseMCardCheckBox.Name = "m_aUseMCardCheckBox";
			this.m_aUseMCardCheckBox.Size = new System.Drawing.Size(190, 17);
			this.m_aUseMCardCheckBox.TabIndex = 2;
			this.m_aUseMCardCheckBox.Text = "Use &MCARD API for memory cards"; //$NON-NLS-1$
			this.m_aUseMCardCheckBox.UseVisualStyleBackColor = true;
			this.m_aUseMCardCheckBox.Click += new System.EventHandler(this.UseMCardCheckBox_Click);
			// 
			// m_aUseSecurePinCheckBox
			//
			this.m_aUseSecurePinCheckBox.AutoSize = true;
			this.m_aUseSecurePinCheckBox.Location = new System.Drawing.Point(22, 78);
			this.m_aUseSecurePinCheckBox.Name = "m_aUseSecurePinCheckBox";
			this.m_aUseSecurePinCheckBox.Size = new System.Drawing.Size(243, 17);
			this.m_aUseSecurePinCheckBox.TabIndex = 1;
			this.m_aUseSecurePinCheckBox.Text = "Use &secure PIN pad for PIN entry (if available)"; //$NON-NLS-1$
			this.m_aUseSecurePinCheckBox.UseVisualStyleBackColor = true;
			this.m_aUseSecurePinCheckBox.Click += new System.EventHandler(this.UseSecurePinCheckBox_Click);
			// 
			// m_aEnabledCheckBox
			//
			this.m_aEnabledCheckBox.AutoSize = true;
			this.m_aEnabledCheckBox.Location = new System.Drawing.Point(22, 55);
			this.m_aEnabledCheckBox.Name = "m_aEnabledCheckBox";
			this.m_aEnabledCheckBox.Size = new System.Drawing.Size(133, 17);
			this.m_aEnabledCheckBox.TabIndex = 0;
			this.m_aEnabledCheckBox.Text = "&Use this card terminal?"; //$NON-NLS-1$
			this.m_aEnabledCheckBox.UseVisualStyleBackColor = true;
			this.m_aEnabledCheckBox.Click += new System.EventHandler(this.EnabledCheckBox_Click);
			// 
			// panelButton
			//
			this.panelButton.Controls.Add(this.button_close);
			this.panelButton.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelButton.Location = new System.Drawing.Point(0, 482);
			this.panelButton.Name = "panelButton";
			this.panelButton.Size = new System.Drawing.Size(652, 39);
			this.panelButton.TabIndex = 4;
			// 
			// button_close
			//
			this.button_close.Anchor =
                System.Windows.Forms.AnchorStyles.Bottom |
                System.Windows.Forms.AnchorStyles.Right;
			this.button_close.AutoEllipsis = true;
			this.button_close.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button_close.Image = ((System.Drawing.Image)(resources.GetObject("button_close.Image")));
			this.button_close.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.button_close.Location = new System.Drawing.Point(488, 7);
			this.button_close.Name = "button_close";
			this.button_close.Size = new System.Drawing.Size(161, 26);
			this.button_close.TabIndex = 11;
			this.button_close.Text = "OK"; //$NON-NLS-1$
			this.button_close.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.button_close.Click += new System.EventHandler(this.button_close_Click);
			// 
			// CardTerminalConfiguratorForm2
			//
			this.AcceptButton = this.button_close;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(652, 521);
			this.Controls.Add(this.panel1);
			this.Name = "CardTerminalConfiguratorForm2"; //$NON-NLS-1$
			this.Text = "Card Readers"; //$NON-NLS-1$
			this.Load += new System.EventHandler(this.CardTerminalConfiguratorFormLoad);
			this.panel1.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_aIconPictureBox)).EndInit();
			this.panelBottom.ResumeLayout(false);
			this.m_aDetailsGroupBox.ResumeLayout(false);
			this.m_aDetailsGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_aStatusPictureBox)).EndInit();
			this.panelButton.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
