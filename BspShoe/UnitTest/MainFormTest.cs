/*
 * Drives MainForm as a user would: each test starts from a freshly shown form with the program's
 * global maps and content location reset, opens maps through the real open dialog answered by
 * Ui.Answering, and reads private controls by field name to check labels, menus and the main
 * view's tree.
 */
using System.IO;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using Lyquidity.Controls.ExtendedListViews;

using BSPShoeDomain;
using QuariDor.Delimited;

namespace BspShoe.UnitTest
{
    /// <summary>
    /// Windows Forms and its common file dialogs need a single-threaded apartment, so the fixture
    /// runs in one.
    /// </summary>
    [TestFixture, Apartment(ApartmentState.STA)]
    public class MainFormTest
    {
        private MainForm _Form;

        [SetUp]
        public void ShowForm()
        {
            // Global state is replaced so maps and locations from an earlier test do not carry
            // over.
            Global.AssetLocation = new AssetLocation();
            Global.Bsps = new BSPInfoDictionary();
            _Form = new MainForm();
            _Form.Show();
            // The open dialog starts in the base test folder and the export dialog in the
            // temporary folder.
            Ui.Field<OpenFileDialog>(_Form, "ofdOpenBsp").InitialDirectory = Ui.BaseDir;
            Ui.Field<SaveFileDialog>(_Form, "sfdExport").InitialDirectory = Path.GetTempPath();
        }

        [TearDown]
        public void CloseForm()
        {
            _Form.Dispose();
        }

        private string Label(string name)
        {
            return Ui.Field<Label>(_Form, name).Text;
        }

        private void OpenFiles(string fileNames, params System.Action<Form>[] moreAnswers)
        {
            // The open-dialog answer goes first; any further answers are for dialogs OpenBsp shows
            // after it, such as the pk3 map list.
            System.Action<Form>[] answers = new System.Action<Form>[moreAnswers.Length + 1];
            answers[0] = Ui.Pick(Ui.Field<OpenFileDialog>(_Form, "ofdOpenBsp"), fileNames);
            moreAnswers.CopyTo(answers, 1);
            Ui.Answering(delegate { Ui.Call(_Form, "OpenBsp"); }, answers);
        }

        [Test]
        public void TestStart()
        {
            // The form from SetUp is closed because Global.Main is expected to show its own
            // MainForm, which the timer finds among the open forms.
            _Form.Dispose();
            string title = null;
            string menus = null;
            string tabs = null;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            // The form timer fires while Global.Main is running; once a visible MainForm appears
            // it stops, records the title, top menu texts, tab texts and group box text, then
            // closes the form so Main can return.
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    MainForm mainForm = form as MainForm;
                    if (mainForm == null || !mainForm.Visible)
                        continue;
                    timer.Stop();
                    title = mainForm.Text;
                    // menus starts as null, and string concatenation treats null as empty, so the
                    // first item gives "&File;".
                    foreach (MenuItem item in mainForm.Menu.MenuItems)
                        menus += item.Text + ";";
                    foreach (TabPage page in Ui.Field<TabControl>(mainForm, "tabViews").TabPages)
                        tabs += page.Text + ";";
                    // The group box text is appended after the menu texts and supplies the last
                    // part, "Content Locations", of the expected string.
                    menus += Ui.Field<GroupBox>(mainForm, "grpContentLocations").Text;
                    mainForm.Close();
                    return;
                }
            };
            timer.Start();

            Assert.AreEqual(0, Global.Main(new string[0]));
            timer.Dispose();

            Assert.AreEqual("Bsp Shoe 1.0", title);
            Assert.AreEqual("&File;BSP settings;Content Locations", menus);
            Assert.AreEqual("Main View;Location View;Shader View;Duplicate View;", tabs);
        }

        [Test]
        public void TestOpenMaps()
        {
            Assert.IsFalse(Ui.Field<MenuItem>(_Form, "mnuExport").Enabled);

            // Both paths are quoted and space separated, which is how a file dialog takes several
            // names at once.
            OpenFiles("\"" + Path.Combine(Ui.BaseDir, "maps/one.bsp") + "\" \"" + Path.Combine(Ui.BaseDir, "maps/two.bsp") + "\"");

            Assert.AreEqual(2, Global.Bsps.Count);
            StringAssert.StartsWith("Multiple Maps: ", Label("lblFileNameLocation"));
            StringAssert.Contains("one.bsp", Label("lblFileNameLocation"));
            StringAssert.Contains("two.bsp", Label("lblFileNameLocation"));
            Assert.IsTrue(Ui.Field<MenuItem>(_Form, "mnuExport").Enabled);
            Assert.AreEqual("Textures (6)", Ui.Tree(Ui.Field<Control>(_Form, "mainView")).Nodes[1].Text);
        }

        [Test]
        public void TestAutomaticContentLocator()
        {
            CheckBox automatic = Ui.Field<CheckBox>(_Form, "chkAutomaticContentLocator");
            MenuItem automaticMenu = Ui.Field<MenuItem>(_Form, "mnuAutomaticContentLocator");

            OpenFiles(Path.Combine(Ui.ModDir, "maps/modmap.bsp"));
            Assert.AreEqual(Ui.BaseDir, Label("lblBaseDirLocation"));
            Assert.AreEqual(Ui.ModDir, Label("lblModDirLocation"));
            // While the locator is automatic, the change button is disabled.
            Assert.IsFalse(Ui.Field<Button>(_Form, "btnLocationChange").Enabled);

            // Unticking the check box also unticks the menu item and enables manual location
            // changes.
            automatic.Checked = false;
            Assert.IsFalse(automaticMenu.Checked);
            Assert.IsTrue(Ui.Field<Button>(_Form, "btnLocationChange").Enabled);
            Assert.IsTrue(Ui.Field<MenuItem>(_Form, "mnuContentLocation").Enabled);
            OpenFiles(Path.Combine(Ui.BaseDir, "maps/one.bsp"));
            // With the locator off, opening a base map leaves the mod directory from the previous
            // open in place.
            Assert.AreEqual(Ui.ModDir, Label("lblModDirLocation"));

            // The menu item and check box stay in step in both directions.
            automaticMenu.PerformClick();
            Assert.IsTrue(automatic.Checked);
            Assert.IsFalse(Ui.Field<MenuItem>(_Form, "mnuContentLocation").Enabled);
        }

        [Test]
        public void TestChangeContentLocation()
        {
            Ui.Field<CheckBox>(_Form, "chkAutomaticContentLocator").Checked = false;
            OpenFiles(Path.Combine(Ui.BaseDir, "maps/one.bsp"));
            TreeListNodeCollection textures = Ui.Tree(Ui.Field<Control>(_Form, "mainView")).Nodes[1].Nodes;
            // With the location from SetUp, the wall texture's second and third columns are empty.
            Assert.AreEqual("textures/test/wall\t\t", Ui.Line(textures[3]));

            // The answer types a base directory and presses OK; afterwards the mod directory is
            // empty and wall resolves into pak0.pk3.
            Ui.Answering(delegate { Ui.Call(_Form, "ChangeContentLocation"); }, delegate(Form dialog)
            {
                dialog.Controls["txtBaseDir"].Text = Ui.BaseDir;
                dialog.AcceptButton.PerformClick();
            });
            Assert.AreEqual(Ui.BaseDir, Label("lblBaseDirLocation"));
            Assert.AreEqual(string.Empty, Global.AssetLocation.ModDirLocation);
            textures = Ui.Tree(Ui.Field<Control>(_Form, "mainView")).Nodes[1].Nodes;
            StringAssert.EndsWith("pak0.pk3//textures/test/wall.jpg", Ui.Line(textures[3]));

            string shownBaseDir = null;
            // This time the dialog shows the base directory set above, and the typed mod directory
            // is dropped because Cancel is pressed.
            Ui.Answering(delegate { Ui.Call(_Form, "ChangeContentLocation"); }, delegate(Form dialog)
            {
                shownBaseDir = dialog.Controls["txtBaseDir"].Text;
                dialog.Controls["txtModDir"].Text = Ui.ModDir;
                dialog.CancelButton.PerformClick();
            });
            Assert.AreEqual(Ui.BaseDir, shownBaseDir);
            Assert.AreEqual(string.Empty, Label("lblModDirLocation"));
        }

        [Test]
        public void TestOpenMapsInPk3()
        {
            string listed = null;
            // Records the first two listed names, ticks only the first, and accepts.
            System.Action<Form> tickFirst = delegate(Form dialog)
            {
                CheckedListBox maps = (CheckedListBox)dialog.Controls["clbPk3Bsps"];
                listed = string.Join(";", new string[] { (string)maps.Items[0], (string)maps.Items[1] });
                maps.SetItemChecked(0, true);
                dialog.AcceptButton.PerformClick();
            };
            System.Action<Form> tickNone = delegate(Form dialog) { dialog.AcceptButton.PerformClick(); };

            // Opening a pk3 shows the map list as a second dialog after the file dialog.
            OpenFiles(Path.Combine(Ui.BaseDir, "zz-maps.pk3"), tickFirst);
            Assert.AreEqual("maps/three.bsp;maps/four.bsp", listed);
            Assert.AreEqual(Path.Combine(Ui.BaseDir, "zz-maps.pk3") + "//maps/three.bsp", Label("lblFileNameLocation"));

            // Accepting with nothing ticked leaves the single map from the first open in place.
            OpenFiles(Path.Combine(Ui.BaseDir, "zz-maps.pk3"), tickNone);
            Assert.AreEqual(1, Global.Bsps.Count);
            Assert.AreEqual("Textures (2)", Ui.Tree(Ui.Field<Control>(_Form, "mainView")).Nodes[1].Text);
        }

        [Test]
        public void TestExport()
        {
            Ui.Open(string.Empty, "one.bsp", "two.bsp");
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            SaveFileDialog save = Ui.Field<SaveFileDialog>(_Form, "sfdExport");

            // Exports twice, once with a .txt name and once with a .csv name; only assets.csv is
            // expected in the folder afterwards.
            Ui.Answering(delegate { Ui.Call(_Form, "ExportAssetInfo"); }, Ui.Pick(save, Path.Combine(folder, "assets.txt")));
            Ui.Answering(delegate { Ui.Call(_Form, "ExportAssetInfo"); }, Ui.Pick(save, Path.Combine(folder, "assets.csv")));

            Assert.AreEqual(new string[] { Path.Combine(folder, "assets.csv") }, Directory.GetFiles(folder));
            // The 16 rows match the names CSVExportTest expects for the same two maps.
            Table table = new Converter().Import(File.ReadAllText(Path.Combine(folder, "assets.csv")), new ConversionSettings());
            Assert.AreEqual(16, table.Rows.Count);
            Assert.AreEqual("env/test/sky_bk", table.Rows[0]["Name"]);
            Directory.Delete(folder, true);
        }

        [Test]
        public void TestExit()
        {
            Ui.Field<MenuItem>(_Form, "mnuExit").PerformClick();
            Assert.IsTrue(_Form.IsDisposed);
        }
    }
}
