/*
 * Checks the Affectors and Emitters dialogs by driving each one through a property descriptor's
 * UITypeEditor, the way a property grid does. The test's Dialog class is both the context and the
 * service provider for EditValue, so the editor shows its form through Dialog.ShowDialog. There,
 * the test's clicks run once the form is shown, and any failure is stored and rethrown after the
 * modal loop ends. Index tracing starts from four added items, a0 to a3.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Xunit;

namespace Engine.Renderer.Tests
{
    /// <summary>
    /// The Affectors and Emitters dialogs, opened as a property grid opens them.
    /// </summary>
    public class CollectionEditorTests
    {
        /// <summary>
        /// Add offers the registered types and creates items in the system; removed items
        /// leave it, and OK leaves the rest in the dialog's order.
        /// </summary>
        [Theory]
        [InlineData("Affectors")]
        [InlineData("Emitters")]
        public void DialogEditsTheSystem(string property)
        {
            ParticleSystem system = new ParticleSystem();
            Dictionary<string, Type> registered = property == "Affectors"
                ? ParticleSystemManager.Instance.PropertyAffectorTypes
                : ParticleSystemManager.Instance.PropertyEmitterTypes;
            PropertyDescriptor descriptor = TypeDescriptor.GetProperties(system)[property];
            UITypeEditor editor = (UITypeEditor)descriptor.GetEditor(typeof(UITypeEditor));
            IList items = (IList)descriptor.GetValue(system);
            // DestroyInstance is protected on CollectionEditor, so reflection lets the test call
            // it as the framework would.
            MethodInfo destroy = typeof(CollectionEditor).GetMethod("DestroyInstance", BindingFlags.NonPublic | BindingFlags.Instance);
            object[] added = null;
            Dialog dialog = new Dialog(system, delegate(Form form)
            {
                // An empty text finds the first ComboBox. Its items must be the registered type
                // names, in the dictionary's order.
                Assert.Equal(registered.Values.Select(t => t.Name), Find<ComboBox>(form, "").Items.Cast<string>());
                for (int i = 0; i < 4; i++)
                    Click(form, "Add");
                // The live list is read here, so these four items already sit in the system while
                // the dialog is still open.
                added = items.Cast<object>().ToArray();
                Assert.Equal(4, added.Length);
                Assert.All(added, item => Assert.Contains(item.GetType(), registered.Values));
                // Remove two neighbours, then move the last one up.
                Select(form, 1, "Remove");
                // The first Remove leaves a0, a2, a3 in the dialog, so index 1 now holds a2 and
                // only a0, a3 remain.
                Select(form, 1, "Remove");
                // The call on a1 must not put it back or fail: the live list must stay without it.
                destroy.Invoke(editor, new object[] { added[1] });
                Assert.DoesNotContain(added[1], items.Cast<object>());
                // Moving index 1 up turns a0, a3 into a3, a0, which OK must leave in the system.
                Select(form, 1, "Up");
                Click(form, "OK");
            });
            // The context and provider are both this Dialog, so GetService hands the editor this
            // object as its IWindowsFormsEditorService.
            editor.EditValue(dialog, dialog, items);
            // Failures inside the clicks were caught on the form's Shown handler, so they only
            // surface here.
            dialog.Rethrow();
            Assert.Equal(new object[] { added[3], added[0] }, items.Cast<object>());
            // The framework may still destroy an item that is already gone.
            destroy.Invoke(editor, new object[] { added[1] });
            Assert.Equal(new object[] { added[3], added[0] }, items.Cast<object>());
        }

        private static T Find<T>(Form form, string text) where T : Control
        {
            // An empty text matches the first control of the type.
            return form.Controls.OfType<T>().First(control => text == "" || control.Text == text);
        }

        private static void Click(Form form, string button)
        {
            Find<Button>(form, button).PerformClick();
        }

        private static void Select(Form form, int index, string button)
        {
            ListBox list = Find<ListBox>(form, "");
            // Clearing first makes index the only selected item, even if the list allows more than
            // one.
            list.ClearSelected();
            list.SelectedIndex = index;
            Click(form, button);
        }

        /// <summary>
        /// The grid's side of the dialog: shows it and clicks its buttons once it is shown.
        /// </summary>
        private class Dialog : ITypeDescriptorContext, IWindowsFormsEditorService
        {
            private readonly object instance;
            private readonly Action<Form> clicks;
            private ExceptionDispatchInfo error;

            public Dialog(object instance, Action<Form> clicks)
            {
                this.instance = instance;
                this.clicks = clicks;
            }

            public void Rethrow()
            {
                if (error != null)
                    error.Throw();
            }

            public DialogResult ShowDialog(Form form)
            {
                // Running the clicks on Shown puts them inside the modal loop that ShowDialog
                // starts.
                form.Shown += delegate
                {
                    try
                    {
                        clicks(form);
                    }
                    catch (Exception e)
                    {
                        // Capture keeps the assertion's stack trace. Closing the form ends
                        // ShowDialog so the test cannot hang.
                        error = ExceptionDispatchInfo.Capture(e);
                        form.Close();
                    }
                };
                return form.ShowDialog();
            }

            public object Instance { get { return instance; } }
            public IContainer Container { get { return null; } }
            public PropertyDescriptor PropertyDescriptor { get { return null; } }
            /// <summary>
            /// Returning true lets each change proceed.
            /// </summary>
            public bool OnComponentChanging() { return true; }
            public void OnComponentChanged() { }
            /// <summary>
            /// Only the editor service is offered; any other request gets null.
            /// </summary>
            public object GetService(Type type) { return type == typeof(IWindowsFormsEditorService) ? this : null; }
            public void CloseDropDown() { }
            public void DropDownControl(Control control) { }
        }
    }
}
