/*
 * Test helpers that reach into forms by private field and method names through reflection, answer
 * modal dialogs from a timer while the code under test waits in them, and set up maps and content
 * locations without any dialog. Trees are read back as tab-joined lines so a test can compare a
 * node and its columns as one string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;
using Lyquidity.Controls.ExtendedListViews;

using BSPShoeDomain;
using BSPShoeDomain.Discovery.AssetFile;

namespace BspShoe.UnitTest
{
    /// <summary>
    /// Drives the program's forms the way a user does: dialogs are answered while they are shown.
    /// </summary>
    internal static class Ui
    {
        public static readonly string BaseDir = Path.Combine(TestContext.CurrentContext.TestDirectory, "testdata/q3/baseq3");
        public static readonly string ModDir = Path.Combine(TestContext.CurrentContext.TestDirectory, "testdata/q3/mymod");

        public static T Field<T>(object owner, string name)
        {
            Type type = owner.GetType();
            // Walks up the base types, because GetField with these flags does not return private
            // fields declared on a base type.
            while (type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance) == null)
                type = type.BaseType;
            return (T)type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static void Call(object owner, string name)
        {
            owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, null);
        }

        /// <summary>Runs a call that shows modal dialogs, answering each with the next answer.</summary>
        public static void Answering(Action call, params Action<Form>[] answers)
        {
            Queue<Action<Form>> queue = new Queue<Action<Form>>(answers);
            List<Form> answered = new List<Form>();
            using (Timer timer = new Timer())
            {
                timer.Interval = 50;
                // A Windows Forms timer ticks on the UI thread inside the modal dialog's message
                // loop, so it can reach the dialog while call is still blocked.
                timer.Tick += delegate
                {
                    foreach (Form form in Application.OpenForms)
                    {
                        // Each form is answered once and only one per tick, so a dialog that is
                        // still closing is not answered again and the next dialog is picked up on
                        // a later tick.
                        if (form.Modal && form.Visible && !answered.Contains(form) && queue.Count > 0)
                        {
                            answered.Add(form);
                            queue.Dequeue()(form);
                            return;
                        }
                    }
                };
                timer.Start();
                call();
            }
            // Every answer must have been used by the time call returns.
            Assert.AreEqual(0, queue.Count, "dialogs not shown");
        }

        /// <summary>Types file names into a file dialog and presses its Open or Save button.</summary>
        public static Action<Form> Pick(FileDialog dialog, string fileNames)
        {
            return delegate
            {
                Field<ComboBox>(dialog, "fileNameComboBox").Text = fileNames;
                Field<Button>(dialog, "openSaveButton").PerformClick();
            };
        }

        /// <summary>Sets the open maps and content locations as MainForm.OpenBsp does.</summary>
        public static GameAssetInfo Open(string modDir, params string[] maps)
        {
            Global.AssetLocation = new AssetLocation(BaseDir, modDir);
            Global.Bsps = new BSPInfoDictionary();
            foreach (string map in maps)
            {
                FileInfo file = new FileInfo(Path.Combine(BaseDir, "maps/" + map));
                // The third argument is the name of the map's grandparent folder: for
                // baseq3/maps/one.bsp, Directory is maps and its Parent is baseq3.
                Global.Bsps.Add(new BSPInfo(new FileSystemAssetFile(file, file.Directory.Parent.Name, RootDirType.Base, AssetType.BSP), Global.AssetLocation));
            }
            // Global here resolves to the program's own class, so the domain cache is named in
            // full.
            return BSPShoeDomain.Global.AssetCache.GetGameAssetInfo(Global.AssetLocation);
        }

        public static TreeListView Tree(Control view)
        {
            foreach (Control control in view.Controls)
            {
                if (control is TreeListView)
                    return (TreeListView)control;
            }
            return null;
        }

        /// <summary>A node's text and columns, as the views copy them.</summary>
        public static string Line(TreeListNode node)
        {
            // For a node with two empty columns this gives the name followed by two tabs.
            string line = node.Text;
            foreach (ContainerSubListViewItem subItem in node.SubItems)
                line += "\t" + subItem.Text;
            return line;
        }

        public static TreeListNode Find(TreeListNodeCollection nodes, string text)
        {
            foreach (TreeListNode node in nodes)
            {
                if (node.Text == text)
                    return node;
            }
            return null;
        }
    }
}
