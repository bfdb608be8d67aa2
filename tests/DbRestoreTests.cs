using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using TachoPlus.DbConfigLib.Forms;
using Xunit;

namespace TachoPlus.Tests
{
    /// <summary>
    /// 012's restore dialog (DbRestoreInformationForm). No SQL Server is here (port 1 on this machine refuses): the dialog
    /// opens, tells that the backup could not be read, and the user goes on in it.
    /// </summary>
    [Collection("WinForms")]
    public class DbRestoreTests
    {
        private const string NoServer = "Data Source=127.0.0.1,1;Initial Catalog=db_tplus;User ID=tplus;Password=x;Connect Timeout=3";

        [Fact]
        public void AClearedDestinationPathIsMarkedAsMissingAndTheDialogStaysUsable()
        {
            using (var form = new DbRestoreInformationForm(new SqlConnectionStringBuilder(NoServer), Path.Combine(Path.GetTempPath(), "none.bak"), "db_tplus"))
            {
                var texts = MailAndPrintTests.Run(() =>
                {
                    form.Show();
                    var mdf = MainWindow.Get<TextBox>(form, "textBox_DestinationPathMDF");
                    mdf.Text = "";
                    form.ValidateChildren();
                    for (var watch = Stopwatch.StartNew(); watch.Elapsed.TotalSeconds < 5; Thread.Sleep(20))
                        Application.DoEvents();
                });

                var mdfBox = MainWindow.Get<TextBox>(form, "textBox_DestinationPathMDF");
                Assert.Equal("Path  nicht vorhanden !", MainWindow.Get<ErrorProvider>(form, "errorProvider").GetError(mdfBox));
                Assert.True(form.Visible);
                Assert.Equal(2, texts.Count); // the backup and the database paths could not be read
            }
        }
    }
}
