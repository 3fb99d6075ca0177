// ObjectCollectionEditor on a shown form, driven through its own text box and buttons: EditorType
// inference, typed entry, EditorFunc add and edit, delete, reordering and GetItems<T>.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FSLib.Windows.Controls;
using Xunit;

namespace FSLib.Windows.Tests
{
    public class ObjectCollectionEditorTests
    {
        static ObjectCollectionEditor Show(Form form, params object[] items)
        {
            ObjectCollectionEditor editor = new ObjectCollectionEditor();
            form.Controls.Add(editor);
            form.Show();
            // Items are assigned after the form is shown, and EditorType is inferred from these
            // values.
            editor.Items = items;
            return editor;
        }

        static T Part<T>(ObjectCollectionEditor editor, string name) where T : Control
        {
            // Looks up a child control by its Name; a missing name gives null, and a control of
            // another type throws on the cast.
            return (T)editor.Controls[name];
        }

        [Fact]
        public void ItemsInferEditorTypeAndTypedTextIsAddedOnEnter()
        {
            using (Form form = new Form())
            {
                ObjectCollectionEditor editor = Show(form, 1, 2);
                editor.EnableAdd = true;
                TextBox text = Part<TextBox>(editor, "txtValue");
                Assert.Equal(typeof(int), editor.EditorType);
                // All-int items give int as the EditorType, and the text box for typed entry is
                // shown.
                Assert.True(text.Visible);

                // OnKeyUp is protected, so it is called through Control's own method with a Return
                // key to simulate pressing Enter.
                Action enter = () => typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(text, new object[] { new KeyEventArgs(Keys.Return) });
                text.Text = "42";
                enter();
                // "42" is converted to the int 42 and appended, and the box is cleared after a
                // successful add.
                Assert.Equal(new object[] { 1, 2, 42 }, editor.Items);
                Assert.Equal("", text.Text);
                // Text the converter rejects adds nothing and stays in the box.
                text.Text = "x";
                enter();
                Assert.Equal(new object[] { 1, 2, 42 }, editor.Items);
                Assert.Equal("x", text.Text);

                editor.Items = new object[] { 1, "a" };
                Assert.Null(editor.EditorType);
                // Items of mixed types leave no EditorType, and the text box is hidden.
                Assert.False(text.Visible);
            }
        }

        [Fact]
        public void AddAndEditGoThroughEditorFuncAndDropResultsOfTheWrongType()
        {
            using (Form form = new Form())
            {
                ObjectCollectionEditor editor = Show(form, 1, 2);
                ListBox list = Part<ListBox>(editor, "lst");
                Button add = Part<Button>(editor, "btnAdd"), edit = Part<Button>(editor, "btnEdit");
                List<object> asked = new List<object>();
                // The lambda captures result, so changing it between clicks changes what the next
                // call returns.
                object result = 7;
                editor.EnableAdd = true;
                editor.EditorFunc = o => { asked.Add(o); return result; };

                add.PerformClick();
                result = "x";
                add.PerformClick();
                // The second add returned "x", which is not an int, so it was dropped and only 7
                // was appended.
                Assert.Equal(new object[] { 1, 2, 7 }, editor.Items);

                // Earlier selections are cleared first so that index 1 is the only selected item.
                list.SelectedIndices.Clear();
                list.SelectedIndex = 1;
                result = 20;
                edit.PerformClick();
                Assert.Equal(new object[] { 1, 20, 7 }, editor.Items);
                list.SelectedIndices.Clear();
                list.SelectedIndex = 1;
                result = "x";
                edit.PerformClick();
                // An edit whose result has the wrong type removes the item: 20 became "x", so it
                // is gone.
                Assert.Equal(new object[] { 1, 7 }, editor.Items);
                // Adds call EditorFunc with null, and edits pass the current item (2, then 20).
                Assert.Equal(new object[] { null, null, 2, 20 }, asked);

                // Mixed items leave EditorType null, and any edited object is taken.
                editor.Items = new object[] { 1, "a" };
                list.SelectedIndex = 1;
                // result is still "x" from above; with no EditorType it replaces "a".
                edit.PerformClick();
                Assert.Equal(new object[] { 1, "x" }, editor.Items);
            }
        }

        [Fact]
        public void DeleteRemovesTheSelectionAndUpDownMoveTheSelectedItem()
        {
            using (Form form = new Form())
            {
                ObjectCollectionEditor editor = Show(form, 1, 2, 3, 4);
                ListBox list = Part<ListBox>(editor, "lst");
                Button up = Part<Button>(editor, "btnUp"), down = Part<Button>(editor, "btnDown");
                // The reorder buttons stay hidden until EnableReorder is set.
                Assert.False(up.Visible || down.Visible);
                editor.EnableDelete = editor.EnableReorder = true;
                list.SelectedIndices.Add(1);
                list.SelectedIndices.Add(3);
                Part<Button>(editor, "btnDelete").PerformClick();
                // Indices 1 and 3 held 2 and 4, so 1 and 3 remain.
                Assert.Equal(new[] { 1, 3 }, editor.GetItems<int>());

                editor.Items = new object[] { 1, 2, 3 };
                list.SelectedIndex = 0;
                // Up is disabled while the first item is selected.
                Assert.False(up.Enabled);
                down.PerformClick();
                down.PerformClick();
                Assert.Equal(new[] { 2, 3, 1 }, editor.GetItems<int>());
                // Starting from [1, 2, 3] with 1 selected, each Down moves it one place and the
                // selection follows it: [2, 1, 3] at index 1, then [2, 3, 1] at index 2.
                Assert.Equal(new[] { 2 }, list.SelectedIndices.Cast<int>());
                // Down is disabled once the last item is selected.
                Assert.False(down.Enabled);
                up.PerformClick();
                Assert.Equal(new[] { 2, 1, 3 }, editor.GetItems<int>());
                Assert.Equal(new[] { 1 }, list.SelectedIndices.Cast<int>());
                // GetItems<T> casts each item, so asking for ints as strings throws.
                Assert.Throws<InvalidCastException>(() => editor.GetItems<string>());
            }
        }
    }
}
