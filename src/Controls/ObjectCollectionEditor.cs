/*
 * Lets users edit a list of arbitrary objects held in the ListBox lst: items are loaded through
 * Items, and the toolbar buttons add, edit, delete and reorder entries in place. EditorType
 * decides which new entries are accepted. Typed text is turned into an item through the type's
 * TypeConverter, while EditorFunc creates or edits objects through a caller-supplied callback.
 * Each setter that affects the toolbar calls EnsureEditorControlsVisible, and the
 * SelectedIndexChanged handler enables buttons only when the current selection makes them usable.
 * Callers read the result back through Items or GetItems<T>.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace FSLib.Windows.Controls
{
    public partial class ObjectCollectionEditor : UserControl
    {
        public ObjectCollectionEditor()
        {
            InitializeComponent();
            InitControlEvents();
        }

        [System.ComponentModel.Browsable(false)]
        public object[] Items
        {
            // Returns a new array built from the list, so changing the array does not change the
            // list.
            get { return lst.Items.Cast<object>().ToArray(); }

            set
            {
                lst.Items.Clear();
                // EditorType is reset and then inferred again: it is set only when every element
                // has the same runtime type. For example, {1, 2, 3} gives Int32, while {1, "a"}
                // leaves it null, which hides the text entry box.
                this.EditorType = null;
                if (value != null)
                {
                    var types = value.Select(s => s.GetType()).Distinct().ToArray();
                    if (types.Length == 1) this.EditorType = types[0];
                    lst.Items.AddRange(value);
                }
                EnsureEditorControlsVisible();
            }
        }

        System.Type _editorType = null;

        [System.ComponentModel.Browsable(false)]
        public System.Type EditorType
        {
            get { return _editorType; }
            set { _editorType = value; EnsureEditorControlsVisible(); }
        }

        bool _enableReorder = false;
        public bool EnableReorder
        {
            get { return _enableReorder; }

            set
            {
                _enableReorder = value;
                EnsureEditorControlsVisible();
            }
        }

        bool _enableAdd = false;
        public bool EnableAdd
        {
            get { return _enableAdd; }

            set
            {
                _enableAdd = value;
                EnsureEditorControlsVisible();
            }
        }

        Func<object, object> _editorFunc = null;

        [System.ComponentModel.Browsable(false)]
        public Func<object, object> EditorFunc
        {
            get { return _editorFunc; }
            set { _editorFunc = value; EnsureEditorControlsVisible(); }
        }

        bool _enableDelete = false;
        public bool EnableDelete
        {
            get { return _enableDelete; }

            set
            {
                _enableDelete = value;
                EnsureEditorControlsVisible();
            }
        }

        /// <summary>
        /// Casts every item to T; an item that is not a T makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public T[] GetItems<T>()
        {
            return this.Items.Cast<T>().ToArray();
        }

        private void EnsureEditorControlsVisible()
        {
            // Text entry needs a converter that accepts strings; for example, with Int32 a typed
            // "42" can become an item.
            bool isEditorTypeStringConvertable = this.EditorType != null && System.ComponentModel.TypeDescriptor.GetConverter(EditorType).CanConvertFrom(typeof(string));
            btnEnter.Visible = txtValue.Visible = (!EnableAdd) ? false : isEditorTypeStringConvertable;
            // Add and Edit both go through EditorFunc, so they are hidden without it; Delete
            // depends only on EnableDelete, and Up and Down only on EnableReorder.
            btnAdd.Visible = EnableAdd && EditorFunc != null;
            btnEdit.Visible = EditorFunc != null;
            btnDelete.Visible = EnableDelete;
            btnUp.Visible = btnDown.Visible = EnableReorder;
        }

        void InitControlEvents()
        {
            // Every action button but Add starts disabled until there is a selection or typed
            // text; Add needs neither.
            btnEdit.Enabled = btnUp.Enabled = btnDown.Enabled = btnDelete.Enabled = false;
            btnEnter.Enabled = false;

            lst.SelectedIndexChanged += (s, e) =>
            {
                btnEdit.Enabled = lst.SelectedIndex > -1 && EditorFunc != null;
                btnDelete.Enabled = lst.SelectedIndex > -1;
                // Delete acts on the whole multi-selection, so any selected item enables it.
                btnDelete.Enabled = lst.SelectedIndices.Count > 0;

                // Up needs an item above the first selected index, and Down needs one below it.
                // For example, with 4 items and index 3 selected, only Up is enabled.
                btnUp.Enabled = lst.SelectedIndex > 0;
                btnDown.Enabled = lst.SelectedIndex > -1 && lst.SelectedIndex < lst.Items.Count - 1;
            };

            txtValue.TextChanged += (s, e) =>
            {
                btnEnter.Enabled = !string.IsNullOrEmpty(txtValue.Text);
            };

            btnEnter.Click += btnEnter_Click;
            // Pressing Enter in the text box acts like clicking btnEnter; that handler ignores its
            // sender and arguments.
            txtValue.KeyUp += (s, e) =>
            {
                if (e.KeyCode == Keys.Return)
                {
                    btnEnter_Click(null, null);
                }
            };

            btnDelete.Click += btnDelete_Click;

            btnUp.Click += this.btnUp_Click;

            btnDown.Click += this.btnDown_Click;

            btnAdd.Click += this.btnAdd_Click;

            btnEdit.Click += this.btnEdit_Click;
        }

        /// <summary>
        /// Passes the first selected item to EditorFunc and puts the returned object at the same
        /// index. If the result is null or not assignable to a set EditorType, the original item is
        /// removed instead.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            var old_index = lst.SelectedIndex;
            var old_obj = lst.SelectedItem;

            var new_obj = EditorFunc(old_obj);
            if (new_obj == null || (EditorType != null && !EditorType.IsAssignableFrom(new_obj.GetType())))
            {
                lst.Items.Remove(old_obj); return;
            }//不符合条件,从当前数据列表中移除
            lst.Items[old_index] = new_obj;
        }

        /// <summary>
        /// EditorFunc(null) asks the callback for a new object. A result that is null or not of a
        /// set EditorType is dropped; otherwise it is appended and becomes the only selection.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            var o = EditorFunc(null);

            if (o != null && (EditorType == null || EditorType.IsAssignableFrom(o.GetType())))
            {
                lst.Items.Add(o);
                lst.SelectedIndices.Clear();
                lst.SelectedIndex = lst.Items.Count - 1;
            }
        }

        /// <summary>
        /// Swaps the first selected item with the one after it and moves the selection along with
        /// it. In this multi-select list, setting SelectedIndex adds to the selection, so the old
        /// index is deselected afterwards. For example, a selection at 2 becomes a selection at 3,
        /// with 2 cleared.
        /// </summary>
        private void btnDown_Click(object sender, EventArgs e)
        {
            var old_index = lst.SelectedIndex;
            var old_obj = lst.SelectedItem;
            lst.Items[old_index] = lst.Items[old_index + 1];
            lst.Items[old_index + 1] = old_obj;

            lst.SelectedIndex = old_index + 1;
            lst.SelectedIndices.Remove(old_index);
        }

        /// <summary>
        /// Works like btnDown_Click in the other direction: the item at old_index trades places
        /// with the one at old_index - 1.
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e)
        {
            var old_index = lst.SelectedIndex;
            var old_obj = lst.SelectedItem;
            lst.Items[old_index] = lst.Items[old_index - 1];
            lst.Items[old_index - 1] = old_obj;

            lst.SelectedIndex = old_index - 1;
            lst.SelectedIndices.Remove(old_index);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // Selected indices are copied to an array first, because removing from lst.Items
            // changes SelectedIndices; removing from the highest index down removes the selected
            // entries even where equal items come before them.
            var indices = lst.SelectedIndices.Cast<int>().OrderByDescending(i => i).ToArray();
            indices.ForEach(i => lst.Items.RemoveAt(i));
        }

        /// <summary>
        /// Converts the typed text with the TypeConverter of EditorType and appends the result if
        /// it fits EditorType. The new item then becomes the only selection, and the box is cleared
        /// for the next entry. Text that the converter rejects is left in the box and adds nothing.
        /// </summary>
        void btnEnter_Click(object sender, EventArgs e)
        {
            string s = txtValue.Text;
            if (string.IsNullOrEmpty(s)) return;

            object o;
            try
            {
                o = System.ComponentModel.TypeDescriptor.GetConverter(EditorType).ConvertFrom(s);
            }
            catch (Exception)
            {
                return;
            }
            if (this.EditorType.IsAssignableFrom(o.GetType()))
            {
                lst.Items.Add(o);
                btnDown.Enabled = lst.SelectedIndex > -1 && lst.SelectedIndex < lst.Items.Count - 1;
                lst.SelectedIndices.Clear();
                lst.SelectedIndex = lst.Items.Count - 1;
                txtValue.Text = string.Empty;
            }
        }
    }
}
