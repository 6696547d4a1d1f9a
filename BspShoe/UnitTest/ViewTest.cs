/*
 * Checks the four tree views against the test maps: the main view's sound and texture groups, its
 * sorting and filters, copying a line, and the location, shader and duplicate views. Maps are
 * loaded through Ui.Open, each view is refreshed with the open maps and the asset info for the
 * same location, and results are read back as node texts or tab-joined lines. Views that must
 * react to their own controls are hosted in a form by Show, which TearDown disposes.
 */
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using Lyquidity.Controls.ExtendedListViews;

using BSPShoeDomain;
using BSPShoeDomain.Shader;
using BspShoe.Component;

namespace BspShoe.UnitTest
{
    [TestFixture, Apartment(ApartmentState.STA)]
    public class ViewTest
    {
        private static readonly string Pak0 = Path.Combine(Ui.BaseDir, "pak0.pk3");
        /// <summary>
        /// Compared with node ForeColor values below.
        /// </summary>
        private static readonly Color Missing = ColorTranslator.FromHtml("#890000");
        private static readonly Color ShaderFile = ColorTranslator.FromHtml("#030076");

        private Form _Host;

        [TearDown]
        public void CloseHost()
        {
            // Not every test calls Show, so the host may be null.
            if (_Host != null)
                _Host.Dispose();
            _Host = null;
        }

        /// <summary>Shows the view in a window, as MainForm's tabs do, so that its Load event runs.</summary>
        private T Show<T>(T view) where T : Control
        {
            _Host = new Form();
            _Host.Controls.Add(view);
            _Host.Show();
            return view;
        }

        private static string Texts(TreeListNodeCollection nodes)
        {
            string texts = string.Empty;
            // Each text is followed by ;, the last one included, so expected strings end with ;.
            foreach (TreeListNode node in nodes)
                texts += node.Text + ";";
            return texts;
        }

        private static void Select(TreeListView tree, string text)
        {
            // Only items already in tree.Items are searched, and every item with the text is
            // selected.
            foreach (ListViewItem item in tree.Items)
            {
                if (((TreeListNode)item.Tag).Text == text)
                    item.Selected = true;
            }
        }

        [Test]
        public void TestMainView()
        {
            GameAssetInfo info = Ui.Open(string.Empty, "one.bsp");
            MainView view = new MainView();
            // Refreshed without hosting, as only the built tree is inspected.
            view.RefreshMainView(Global.Bsps, info);

            TreeListNodeCollection nodes = Ui.Tree(view).Nodes;
            // Nodes[0] holds sounds and Nodes[1] textures; the count after a sound matches its
            // entities in one.bsp, which has two for hum.wav.
            Assert.AreEqual("Sounds (2)", nodes[0].Text);
            Assert.AreEqual("sound/world/gone.wav (1)\t\t", Ui.Line(nodes[0].Nodes[0]));
            Assert.AreEqual(Missing, nodes[0].Nodes[0].ForeColor);
            // In these lines the middle column is * for files in pak0.pk3 and empty for loose
            // files, and the last column is the file location.
            Assert.AreEqual("sound/world/hum.wav (2)\t\t" + Path.Combine(Ui.BaseDir, "sound/world/hum.wav"), Ui.Line(nodes[0].Nodes[1]));
            Assert.AreEqual("Textures (4)", nodes[1].Text);
            Assert.AreEqual("textures/test/glow;textures/test/missing;textures/test/sky;textures/test/wall;", Texts(nodes[1].Nodes));
            Assert.AreEqual(Missing, nodes[1].Nodes[1].ForeColor);
            Assert.AreEqual("textures/test/wall\t*\t" + Pak0 + "//textures/test/wall.jpg", Ui.Line(nodes[1].Nodes[3]));

            TreeListNode glow = nodes[1].Nodes[0];
            // A shader texture lists its script file first, then the textures it uses, three
            // children in all for glow.
            Assert.AreEqual("scripts/test.shader\t*\t" + Pak0 + "//scripts/test.shader", Ui.Line(glow.Nodes[0]));
            Assert.AreEqual(ShaderFile, glow.Nodes[0].ForeColor);
            Assert.AreEqual("textures/test/glow_fx\t\t" + Path.Combine(Ui.BaseDir, "textures/test/glow_fx.tga"), Ui.Line(Ui.Find(glow.Nodes, "textures/test/glow_fx")));
            Assert.AreEqual(3, glow.Nodes.Count);

            // The sky texture's second child is the sky box, holding one texture for each of its
            // six sides.
            TreeListNode skyBox = nodes[1].Nodes[2].Nodes[1];
            Assert.AreEqual("env/test/sky", skyBox.Text);
            Assert.AreEqual(6, skyBox.Nodes.Count);
            Assert.AreEqual("env/test/sky_up\t*\t" + Pak0 + "//env/test/sky_up.tga", Ui.Line(Ui.Find(skyBox.Nodes, "env/test/sky_up")));

            // a shader with no file of its own still shows its textures
            foreach (BSPInfo bsp in Global.Bsps.Values())
            {
                // Each open map's glow texture gets a new ShaderInfoLifetime wrapping the same
                // shader with null in place of the file.
                Texture texture = bsp.Bsp.Textures["textures/test/glow"];
                texture.ShaderInfoLifetime = new ShaderInfoLifetime(new ShaderInfo(texture.ShaderInfo.Shader, null));
            }
            view.RefreshMainView(Global.Bsps, info);
            // Refreshing rebuilds the tree, so the node is fetched again; its first child is then
            // an empty entry while the count stays three.
            glow = Ui.Tree(view).Nodes[1].Nodes[0];
            Assert.AreEqual(string.Empty, glow.Nodes[0].Text);
            Assert.AreEqual(3, glow.Nodes.Count);
        }

        [Test]
        public void TestMainViewSorting()
        {
            Ui.Open(string.Empty, "one.bsp", "two.bsp");
            // Hosted so the view's Load handler has run before the combo and check boxes are
            // changed.
            MainView view = Show(new MainView());
            ComboBox sortOrder = Ui.Field<ComboBox>(view, "cmbSortOrder");
            Assert.AreEqual("Relative Name", sortOrder.Text);
            StringAssert.StartsWith("models/mapobjects/lamp;textures/test/floor;", Texts(Ui.Tree(view).Nodes[1].Nodes));

            // Short Name orders by the part after the last slash: floor, glow, lamp.
            sortOrder.SelectedItem = "Short Name";
            StringAssert.StartsWith("textures/test/floor;textures/test/glow;models/mapobjects/lamp;", Texts(Ui.Tree(view).Nodes[1].Nodes));

            sortOrder.SelectedItem = "Quake Load Order";
            StringAssert.StartsWith("textures/test/missing;models/mapobjects/lamp;textures/test/floor;", Texts(Ui.Tree(view).Nodes[1].Nodes));
            StringAssert.EndsWith("textures/test/wall;", Texts(Ui.Tree(view).Nodes[1].Nodes));
        }

        [Test]
        public void TestMainViewFilters()
        {
            Ui.Open(string.Empty, "one.bsp", "two.bsp");
            MainView view = Show(new MainView());
            CheckBox onlyMissing = Ui.Field<CheckBox>(view, "chkOnlyMissing");
            CheckBox onlyImpure = Ui.Field<CheckBox>(view, "chkOnlyImpure");

            // One filter is on at a time; missing is unticked before impure is ticked.
            onlyMissing.Checked = true;
            Assert.AreEqual("sound/world/gone.wav (1);", Texts(Ui.Tree(view).Nodes[0].Nodes));
            Assert.AreEqual("textures/test/missing;", Texts(Ui.Tree(view).Nodes[1].Nodes));

            onlyMissing.Checked = false;
            onlyImpure.Checked = true;
            StringAssert.StartsWith("sound/world/hum.wav", Texts(Ui.Tree(view).Nodes[0].Nodes));
            Assert.AreEqual(1, Ui.Tree(view).Nodes[0].Nodes.Count);
            // wall, found in pak0.pk3, is not among the impure textures.
            Assert.AreEqual("models/mapobjects/lamp;textures/test/floor;textures/test/glow;textures/test/sky;", Texts(Ui.Tree(view).Nodes[1].Nodes));
        }

        [Test]
        public void TestCopyLine()
        {
            Ui.Open(string.Empty, "one.bsp");
            MainView mainView = Show(new MainView());
            MenuItem copy = Ui.Field<MenuItem>(mainView, "ctmCopy");
            // Copy is disabled until a row is selected.
            Assert.IsFalse(copy.Enabled);

            Select(Ui.Tree(mainView), "textures/test/wall");
            Assert.IsTrue(copy.Enabled);
            copy.PerformClick();
            // The clipboard text is the row in the same tab-joined form as Ui.Line; Clipboard
            // needs the fixture's single-threaded apartment.
            Assert.AreEqual("textures/test/wall\t*\t" + Pak0 + "//textures/test/wall.jpg", Clipboard.GetText());

            LocationView locationView = new LocationView();
            // Added to the same host form so it is shown as well.
            _Host.Controls.Add(locationView);
            locationView.RefreshLocationView(Global.Bsps, BSPShoeDomain.Global.AssetCache.GetGameAssetInfo(Global.AssetLocation));
            TreeListView tree = Ui.Tree(locationView);
            // The first group is expanded and the tree redrawn so its child rows are in tree.Items
            // for Select.
            tree.Nodes[0].Expand();
            tree.Refresh();
            Select(tree, "textures/test/glow_fx");
            Ui.Field<MenuItem>(locationView, "ctmCopy").PerformClick();
            // Location view lines have only the name and location columns.
            Assert.AreEqual("textures/test/glow_fx\t" + Path.Combine(Ui.BaseDir, "textures/test/glow_fx.tga"), Clipboard.GetText());
        }

        [Test]
        public void TestLocationView()
        {
            GameAssetInfo info = Ui.Open(string.Empty, "one.bsp", "two.bsp");
            LocationView view = new LocationView();
            view.RefreshLocationView(Global.Bsps, info);

            TreeListNodeCollection nodes = Ui.Tree(view).Nodes;
            Assert.AreEqual(2, nodes.Count);
            // Assets are grouped by where they were found, the loose base directory and pak0.pk3,
            // each with its count.
            Assert.AreEqual(Ui.BaseDir + " (9)", nodes[0].Text);
            Assert.AreEqual("env/test/sky_bk\t" + Path.Combine(Ui.BaseDir, "env/test/sky_bk.tga"), Ui.Line(nodes[0].Nodes[0]));
            Assert.AreEqual(Pak0 + " (5)", nodes[1].Text);
            TreeListNode shader = Ui.Find(nodes[1].Nodes, "textures/test/sky");
            // A shader is listed under the file holding its script, in the shader-file colour.
            Assert.AreEqual("textures/test/sky\t" + Pak0 + "//scripts/test.shader", Ui.Line(shader));
            Assert.AreEqual(ShaderFile, shader.ForeColor);
        }

        [Test]
        public void TestShaderView()
        {
            GameAssetInfo info = Ui.Open(string.Empty, "one.bsp");
            ShaderView view = new ShaderView();
            view.RefreshShaderView(Global.Bsps, info);

            TreeListNodeCollection nodes = Ui.Tree(view).Nodes;
            Assert.AreEqual(1, nodes.Count);
            // one.bsp uses two shaders from test.shader, glow and sky.
            Assert.AreEqual("test.shader (2)\t*\t" + Pak0 + "//scripts/test.shader", Ui.Line(nodes[0]));
            TreeListNode glow = Ui.Find(nodes[0].Nodes, "textures/test/glow");
            Assert.AreEqual(2, glow.Nodes.Count);
            Assert.AreEqual("textures/test/glow\t\t" + Path.Combine(Ui.BaseDir, "textures/test/glow.jpg"), Ui.Line(Ui.Find(glow.Nodes, "textures/test/glow")));
            TreeListNode sky = Ui.Find(nodes[0].Nodes, "textures/test/sky");
            // As in the main view, the sky shader's sky box holds six side textures.
            Assert.AreEqual("env/test/sky", sky.Nodes[0].Text);
            Assert.AreEqual(6, sky.Nodes[0].Nodes.Count);
        }

        [Test]
        public void TestDuplicateView()
        {
            GameAssetInfo info = Ui.Open(string.Empty, "one.bsp", "two.bsp");
            DuplicateView view = new DuplicateView();
            view.RefreshDuplicateView(Global.Bsps, info);

            TreeListNodeCollection nodes = Ui.Tree(view).Nodes;
            Assert.AreEqual("sound/world/drip.wav (2);textures/test/glow (2);textures/test/sky (2);textures/test/wall (2);", Texts(nodes));
            TreeListNode wall = nodes[3];
            // wall matches DiscoveryTest: the pak0.pk3 copy is current and the loose file is the
            // one it replaced.
            Assert.AreEqual("textures/test/wall.jpg (Current)\t" + Pak0 + "//textures/test/wall.jpg", Ui.Line(wall.Nodes[0]));
            Assert.AreEqual("textures/test/wall.jpg\t" + Path.Combine(Ui.BaseDir, "textures/test/wall.jpg"), Ui.Line(wall.Nodes[1]));
            // The replaced file is shown in dark grey.
            Assert.AreEqual(Color.DarkGray, wall.Nodes[1].ForeColor);
            Assert.AreEqual("scripts/test.shader (Current)\t" + Pak0 + "//scripts/test.shader", Ui.Line(nodes[1].Nodes[0]));
        }
    }
}
