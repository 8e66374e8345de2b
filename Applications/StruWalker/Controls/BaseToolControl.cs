/*
 * Serves as the base for StruWalker tool controls: it finds the main StruWalker form hosting the
 * control, caches that form's StruWalkerControl when loaded, and exposes helpers that flatten
 * every model in the current document into its entities, assemblies or attribute definitions. The
 * cached StruWalkerControl property stays null until OnLoad has run outside design mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TALLENEX.Shared.Controls.BaseControls;
using Infragistics.Win.UltraWinDock;
using System.Windows.Forms;

namespace TALLENEX.Applications.StruWalker.Controls
{
	public class BaseToolControl : BaseControl
	{
		/// <summary>
		/// Keeps reference to the parent Control object, for interaction with the StruWalker object model. 
		/// </summary>
		protected StruWalkerControl mStruWalkerControl;

		private System.ComponentModel.IContainer components;

		public BaseToolControl() : base()
		{
			InitializeComponent();
		}

		protected StruWalkerControl StruWalkerControl
		{
			get
			{ return mStruWalkerControl; }
		}

		/// <summary>
		/// Looks first at the parent form, then at its owner, then at the owner of a floating dock
		/// window container, so tools keep working after being undocked.
		/// </summary>
		protected IStruWalkerFormInterface StruWalkerForm
		{
			get
			{
				IStruWalkerFormInterface form = this.ParentForm as IStruWalkerFormInterface;
				if (form != null)
				{
					return form;
				}
				form = this.ParentForm.Owner as IStruWalkerFormInterface;
				if (form != null)
				{
					return form;
				}
				FloatingWindowContainer flc = this.ParentForm as FloatingWindowContainer;
				if (flc != null)
				{
					form = flc.Owner as IStruWalkerFormInterface;
					if (form != null)
					{
						return form;
					}
				}
				// Reached when none of the three candidates implements the interface.
				throw new Exception("Cannot find the main StruWalker form, where has it gone?");
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			// The designer has no hosting StruWalker form, so the lookup would throw there.
			if (!this.DesignMode)
			{
				mStruWalkerControl = this.StruWalkerForm.StruWalkerControl;
			}
			base.OnLoad(e);
		}

		protected StruWalkerModel GetSelectedModel()
		{
			return this.StruWalkerForm.GetSelectedModel();
		}

		protected IEnumerable<StruWalkerModel> GetAllModels()
		{
			return this.StruWalkerForm.StruWalkerControl.StruWalkerDocument.Models.AsEnumerable();
		}

		protected IEnumerable<Entity> GetAllEntities()
		{
			// SelectMany is deferred, so the models are read when the result is enumerated, not
			// when this method is called.
			return this.StruWalkerForm.StruWalkerControl.StruWalkerDocument.Models.SelectMany(model => model.Entities);
		}

		protected IEnumerable<Assembly> GetAllAssemblies()
		{
			return this.StruWalkerForm.StruWalkerControl.StruWalkerDocument.Models.SelectMany(model => model.Assemblies);
		}

		protected IEnumerable<AttributeDefinition> GetAllAttributes()
		{
			return this.StruWalkerForm.StruWalkerControl.StruWalkerDocument.Models.SelectMany(model => model.AttributeDefinitions);
		}

		protected IEnumerable<AttributeDefinition> GetAllUniqueAttributes()
		{
			// Duplicates are judged by AttributeEqualityComparer, and Distinct keeps the first
			// occurrence in model order.
			return this.StruWalkerForm.StruWalkerControl.StruWalkerDocument.Models.SelectMany(model => model.AttributeDefinitions).Distinct(new AttributeEqualityComparer());
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseToolControl));
			this.SuspendLayout();
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "BaseToolControl";
			this.ResumeLayout(false);
		}
	}
}
