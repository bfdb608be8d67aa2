using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DradeVik.Resources;
using Tplus.Entities;



namespace TachoPlus.Fleet
	{
	/// <summary>
	/// Zusammenfassende Beschreibung für DeleteChartDialog.
	/// </summary>
	public class DeleteChartDialog : System.Windows.Forms.Form
		{
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components;



		/// <summary>
		/// The dialog only sets its size and title.
		/// </summary>
		public DeleteChartDialog()
			{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
			// Replaces the designer title from text 732 with the application name and localized
			// text 1482.
			this.Text = TachoPlus.Properties.MainProperties.ApplicationName + " [" + TextResources.GetText( 1482, "Tachoscheiben löschen") +"]";

			}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
			{
			if (disposing)
				{
				if (components != null)
					{
					components.Dispose();
					}
				}
			base.Dispose(disposing);
			}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
			{
			this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
			this.ClientSize = new System.Drawing.Size( 384, 266 );
			this.Name = "DeleteChartDialog";
			this.Text = TextResources.GetText( 732, "DeleteChartDialog" );
			}
		#endregion

		}
	}
