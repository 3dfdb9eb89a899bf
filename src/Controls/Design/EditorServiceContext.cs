using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace alvaTro
{
	/// <summary>
	/// Runs the UITypeEditor of a control's property from a designer action
	/// (the smart tags' "Add Graphs" opens the Graphs collection editor this way).
	/// System.Design has such a class too, but it is internal.
	/// </summary>
	public class EditorServiceContext : ITypeDescriptorContext, IWindowsFormsEditorService
	{
		private ComponentDesigner _designer;
		private object _instance;
		private PropertyDescriptor _property;

		private EditorServiceContext(ComponentDesigner designer, object instance, PropertyDescriptor property)
		{
			this._designer = designer;
			this._instance = instance;
			this._property = property;
		}

		/// <summary>
		/// Opens the editor of the property and stores the edited value back.
		/// </summary>
		/// <param name="designer">Designer of the control being edited.</param>
		/// <param name="objectToChange">Object that holds the property.</param>
		/// <param name="propName">Name of the property to edit.</param>
		public static void EditValue(ComponentDesigner designer, object objectToChange, string propName)
		{
			PropertyDescriptor property = TypeDescriptor.GetProperties(objectToChange)[propName];
			EditorServiceContext context = new EditorServiceContext(designer, objectToChange, property);
			UITypeEditor editor = (UITypeEditor)property.GetEditor(typeof(UITypeEditor));

			object value = editor.EditValue(context, context, property.GetValue(objectToChange));

			// The collection properties (Graphs) have no setter: the editor changed the list itself.
			context.OnComponentChanging();
			if (!property.IsReadOnly)
			{
				property.SetValue(objectToChange, value);
			}
			context.OnComponentChanged();
		}

		#region ITypeDescriptorContext

		public IContainer Container
		{
			get { return this._designer.Component.Site.Container; }
		}

		public object Instance
		{
			get { return this._instance; }
		}

		public PropertyDescriptor PropertyDescriptor
		{
			get { return this._property; }
		}

		public bool OnComponentChanging()
		{
			IComponentChangeService changeService = (IComponentChangeService)GetService(typeof(IComponentChangeService));
			if (changeService != null)
			{
				changeService.OnComponentChanging(this._instance, this._property);
			}
			return true;
		}

		public void OnComponentChanged()
		{
			IComponentChangeService changeService = (IComponentChangeService)GetService(typeof(IComponentChangeService));
			if (changeService != null)
			{
				changeService.OnComponentChanged(this._instance, this._property, null, null);
			}
		}

		#endregion

		#region IServiceProvider

		public object GetService(Type serviceType)
		{
			if (serviceType == typeof(IWindowsFormsEditorService))
			{
				return this;
			}
			return this._designer.Component.Site.GetService(serviceType);
		}

		#endregion

		#region IWindowsFormsEditorService

		public DialogResult ShowDialog(Form dialog)
		{
			IUIService uiService = (IUIService)GetService(typeof(IUIService));
			if (uiService != null)
			{
				return uiService.ShowDialog(dialog);
			}
			return dialog.ShowDialog();
		}

		public void DropDownControl(Control control)
		{
		}

		public void CloseDropDown()
		{
		}

		#endregion
	}
}
