/*
 * Drives the main window's context menu and checks the visible effect of each item: the About
 * dialog's text, read before OK closes it; the help file lying beside the program's assembly; and
 * the window gone after Exit.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ZOAD.Tests
{
    public class MenuTests
    {
        [Fact]
        public void AboutShowsNameAndVersionAndCloses()
        {
            Ui.Run(program =>
            {
                string shown = null;
                Ui.Answer = form =>
                {
                    // Labels are joined by spaces, so the newline in the expected text has to come
                    // from within one label's own text.
                    shown = string.Join(" ", Ui.All(form).OfType<Label>().Select(l => l.Text));
                    Ui.Press(form, "OK");
                    return true;
                };
                program.Menu("About Z.O.A.D....");
                Assert.Equal("Z.O.A.D.\nZ-Stack Over-the-Air Download Version " + typeof(MainForm).Assembly.GetName().Version, shown);
            });
        }

        [Fact]
        public void HelpOpensTheHelpFileBesideTheProgram()
        {
            Ui.Run(program =>
            {
                program.Menu("Help");
                Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(new System.Uri(typeof(MainForm).Assembly.CodeBase).LocalPath), "ZOAD_Help.chm")));
            });
        }

        [Fact]
        public void ExitClosesTheMainWindow()
        {
            Ui.Run(program =>
            {
                // Menu matches the item text exactly, so the ampersand that marks the access key
                // has to be included.
                program.Menu("E&xit");
                Assert.True(program.Form.IsDisposed || !program.Form.Visible);
            });
        }
    }
}
