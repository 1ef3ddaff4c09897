/*
 * Loads a plugin assembly from a path, shows its exported classes in a tree grouped by namespace,
 * and lets the user pick one. The constructor loads the assembly and calls loadTree, which checks
 * each class against the requirements of the chosen synapse type and stores the result flags in a
 * SynapseTreeNode. bOK_Click reads those flags back and either lists the unmet requirements or
 * stores the namespace-qualified class name, which callers read through String after the dialog
 * closes.
 */
using WindowsControlLibrary.Interfaces;
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using Fenvito.Interfaces;

namespace Fenvito.Customizing
{
	/// <summary>
	/// Summary description for SynapsePicker.
	/// </summary>
	public class SynapsePicker : WindowsControlLibrary.FenvitoBaseDialog
	{
		//Type of syanpse
		SynapseTypes synapseType;

		//dynamic loaded dll
		private System.Reflection.Assembly dll;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList imageListTreeView;
		private WindowsControlLibrary.FenvitoTreeView TreeView;
		/// <summary>
		/// Kept in step with namespaces: the TreeNode at index i belongs to the full dotted
		/// namespace at index i, so both lists must always be added to together.
		/// </summary>
		private System.Collections.ArrayList nodes = new ArrayList();
		private System.Collections.ArrayList namespaces = new ArrayList();
		private WindowsControlLibrary.FenvitoButton bOK;
		private WindowsControlLibrary.FenvitoButton bCancel;
		private System.Windows.Forms.Panel panel1;

		public SynapsePicker(string path, SynapseTypes synapseType)
		{
			InitializeComponent();

			this.synapseType = synapseType;
			// Load failures are reported in a message box instead of being thrown, so the dialog
			// still opens, only with an empty tree; a NotImplementedException rethrown by loadTree
			// also ends up in the general catch here.
			try
			{
				dll = ObjectSupport.LoadPluginAssembly( path );
				loadTree();
			}
			catch(FileNotFoundException)
			{
				MessageBox.Show(Sprachtools.Translate( "Die Datei \"{0}\" konnte nicht gefunden werden.", path ), Sprachtools.Translate( "Datei nicht gefunden" ), MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}
			catch(Exception E)
			{
				MessageBox.Show(E.Message, WindowsControlLibrary.Globalization.Sprachtools.Translate( "" ), MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		private void loadTree()
		{
			// GetExportedTypes yields only the assembly's publicly visible types.
			Type[] types = dll.GetExportedTypes();
			
			foreach( Type t in types)
			{
				if (t.IsClass)
				{
					try
					{
						// The result is discarded; an exception raised here is caught below and
						// reported for this class only.
						t.GetInterfaces();

						// Each flag starts true and a failed check clears it; for DynMenu no
						// method is required, so hasFunctions stays true.
						bool hasImplemented = true;
						bool hasConstructor = true;
						bool hasFunctions = true;
						int imageIndex = 2;

						//Check for a valid Synapse
						if(synapseType.Equals(SynapseTypes.Synapse) || synapseType.Equals(SynapseTypes.DynSynapseButton))
						{
							//Check for a valid synapse class
							
							//Implements Interface
							if(!typeof(ISynapse).IsAssignableFrom(t))
							{	
								hasImplemented = false;
							}
							//Has Constructor
							if(t.GetConstructor(new Type[]{}) == null)
							{
								hasConstructor = false;
							}
							//has Execute function
							MethodInfo mi = t.GetMethod("Execute", new Type[]{typeof(object)});
							
							// Execute must take exactly one object parameter and return bool.
							if(mi == null || !mi.IsPublic || mi.ReturnType != typeof(bool))
							{
								hasFunctions = false;
							}
						}
						//Check for a valid Menu
						else if(synapseType.Equals(SynapseTypes.DynMenu))
						{
							//Derives from Form
							if(!typeof(Form).IsAssignableFrom(t))
							{	
								hasImplemented = false;
							}
							//Has Constructor
							if(t.GetConstructor(new Type[]{}) == null)
							{
								hasConstructor = false;
							}
						}
						//manage new SynapseType
						else
						{
							throw new NotImplementedException( Sprachtools.Translate( "Dieser Synapsentyp ist nicht implementiert" ) );
						}
						//Create the Node with Image
						SynapseTreeNode node = new SynapseTreeNode(t.Name, t.Namespace, 
							hasImplemented,
							hasConstructor,
							hasFunctions,
							imageIndex);

						// A class in the global namespace sits directly at the root.
						if(t.Namespace == null)
						{
							TreeView.Nodes.Add(node);
						}
						else if(namespaces.Contains(t.Namespace))
						{
							((TreeNode)nodes[namespaces.IndexOf(t.Namespace)]).Nodes.Add(node);
						}
						else
						{
							// Walks the namespace one segment at a time, creating missing nodes.
							// Example: for "A.B.C" with only "A" present, "A" is found, "A.B" is
							// created under it, "A.B.C" under that, and the class is added to the
							// "A.B.C" node. Keying by the full path keeps equally named segments
							// under different parents apart.
							TreeNodeCollection treenodes = TreeView.Nodes;
							string[] nspSegments = t.Namespace.Split('.');
							string fullnsp = "";
							foreach(string segment in nspSegments)
							{
								if(fullnsp == "")
									fullnsp = segment;
								else
									fullnsp += "." + segment;

								if(!namespaces.Contains(fullnsp))
								{
									TreeNode newNode = new TreeNode(segment, 0, 0);
									namespaces.Add(fullnsp);
									nodes.Add(newNode);
									treenodes.Add(newNode);
									treenodes = newNode.Nodes;
								}
								else
									treenodes = ((TreeNode)nodes[namespaces.IndexOf(fullnsp)]).Nodes;
							}
							((TreeNode)nodes[namespaces.IndexOf(fullnsp)]).Nodes.Add(node);
						}
					}
					catch(NotImplementedException N)
					{
						// An unknown synapse type aborts the whole load, while other per-class
						// errors only show a warning and move on to the next type.
						throw (N);
					}
					catch(Exception E)
					{
						MessageBox.Show(E.Message, WindowsControlLibrary.Globalization.Sprachtools.Translate( "" ), MessageBoxButtons.OK, MessageBoxIcon.Warning );
					}
				}
			}
		}

		public string String
		{
			get
			{
				return _string;
			}
		}
		/// <summary>
		/// Remains null unless OK succeeds with a valid class; cancel, ESC and a rejected selection
		/// leave it unset.
		/// </summary>
		string _string;


		private void bOK_Click(object sender, System.EventArgs e)
		{
			// Catches namespace nodes and an empty selection, since only SynapseTreeNode leaves
			// carry the validation flags.
			if(TreeView.SelectedNode == null || !(TreeView.SelectedNode is SynapseTreeNode))
			{
				MessageBox.Show(Sprachtools.Translate( "Bitte wählen Sie eine Klasse aus." ), WindowsControlLibrary.Globalization.Sprachtools.Translate( "" ), MessageBoxButtons.OK, MessageBoxIcon.Information );
				return;
			}

			SynapseTreeNode s = (SynapseTreeNode)TreeView.SelectedNode;

			try
			{
				//if valid, check for the spcific synapse

				string no = "";
				//If Synapse
				if(synapseType == SynapseTypes.Synapse || synapseType == SynapseTypes.DynSynapseButton)
				{
					if(!s.HasImplemented)
					{
						no += "- das Interface \"Fenvito.Interfaces.ISynapse\"\r\n";
					}
					if(!s.HasConstructor)
					{
						no += "- den Constructor \"Constructor(object)\"\r\n";
					}
					if(!s.HasFunctions)
					{
						no += "- die Funktion \"bool Execute(object)\"";
					}
				}
				//If Menu
				else if(synapseType.Equals(SynapseTypes.DynMenu))
				{
					if(!s.HasImplemented)
					{
						no += "- die Klasse \"System.Windows.Forms.Form\"\r\n";
					}
					if(!s.HasConstructor)
					{
						no += "- den Constructor \"Constructor(void)\"\r\n";
					}
				}
				//add new synapse typs here
				else
				{
					throw new NotImplementedException( Sprachtools.Translate( "Dieser Synapsentyp ist nicht implementiert" ) );
				}
				// Any unmet requirement keeps the dialog open so the user can choose another
				// class.
				if(no.Length > 0)
				{
					MessageBox.Show(Sprachtools.Translate( "Die ausgewählte Klasse erfüllt nicht die nötigen Spezifikationen.\r\n\r\nDie Klasse implementiert folgendes nicht:\r\n{0}", no ), Sprachtools.Translate( "Ungültige Klasse" ), MessageBoxButtons.OK, MessageBoxIcon.Warning );
					return;
				}
				// Example: namespace "Plugins.Net" and node text "Ping" give "Plugins.Net.Ping"; a
				// class in the global namespace gives just "Ping".
				_string = (s.Namespace == null ? "" : s.Namespace + ".") + TreeView.SelectedNode.Text;
			}
			catch(NotImplementedException N)
			{
				MessageBox.Show( N.Message, WindowsControlLibrary.Globalization.Sprachtools.Translate( "" ), MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
			// Reached after success and after a NotImplementedException, but not after the early
			// returns above.
			Close();
		}

		private void bCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void TreeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// bOK is Protected whenever the selection is not a class node.
			if(TreeView.SelectedNode is SynapseTreeNode )
				bOK.Protected = false;
			else
				bOK.Protected = true;
		}

		private void TreeView_DoubleClick(object sender, System.EventArgs e)
		{
			if(TreeView.SelectedNode is SynapseTreeNode)
			{
				// Double-clicking a class runs the same validation as pressing OK.
				bOK.PerformClick();
			}
		}

		private void SynapsePicker_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// KeyPreview is set in InitializeComponent, so the form sees ESC even while the tree
			// has focus.
			if (e.KeyChar == 27 )	// ESC
				this.bCancel.PerformClick();	
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SynapsePicker));
			this.TreeView = new WindowsControlLibrary.FenvitoTreeView();
			this.imageListTreeView = new System.Windows.Forms.ImageList(this.components);
			this.bOK = new WindowsControlLibrary.FenvitoButton();
			this.bCancel = new WindowsControlLibrary.FenvitoButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// TreeView
			// 
			this.TreeView.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.TreeView.BackColor = System.Drawing.SystemColors.Window;
			this.TreeView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.TreeView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.TreeView.HideSelection = false;
			this.TreeView.ImageIndex = 0;
			this.TreeView.ImageList = this.imageListTreeView;
			this.TreeView.Location = new System.Drawing.Point(8, 8);
			this.TreeView.Name = "TreeView";
			this.TreeView.Protected = false;
			this.TreeView.SelectedImageIndex = 0;
			this.TreeView.Size = new System.Drawing.Size(332, 242);
			this.TreeView.TabIndex = 1001;
			this.TreeView.DoubleClick += new System.EventHandler(this.TreeView_DoubleClick);
			this.TreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeView_AfterSelect);
			// 
			// imageListTreeView
			// 
			this.imageListTreeView.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTreeView.ImageStream")));
			this.imageListTreeView.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListTreeView.Images.SetKeyName(0, "");
			this.imageListTreeView.Images.SetKeyName(1, "");
			this.imageListTreeView.Images.SetKeyName(2, "");
			this.imageListTreeView.Images.SetKeyName(3, "");
			// 
			// bOK
			// 
			this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bOK.Image = ((System.Drawing.Image)(resources.GetObject("bOK.Image")));
			this.bOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.bOK.Location = new System.Drawing.Point(176, 8);
			this.bOK.Name = "bOK";
			this.bOK.Size = new System.Drawing.Size(75, 23);
			this.bOK.TabIndex = 1002;
			this.bOK.Text = "OK";
			this.bOK.Click += new System.EventHandler(this.bOK_Click);
			// 
			// bCancel
			// 
			this.bCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bCancel.Location = new System.Drawing.Point(264, 8);
			this.bCancel.Name = "bCancel";
			this.bCancel.Size = new System.Drawing.Size(75, 23);
			this.bCancel.TabIndex = 1003;
			this.bCancel.Text = "Abbrechen";
			this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.bOK);
			this.panel1.Controls.Add(this.bCancel);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 253);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(346, 40);
			this.panel1.TabIndex = 1004;
			// 
			// SynapsePicker
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(346, 293);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.TreeView);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MinimumSize = new System.Drawing.Size(200, 136);
			this.Name = "SynapsePicker";
			this.Text = "Klasse wählen";
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SynapsePicker_KeyPress);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}

	/// <summary>
	/// Tree leaf for one class: Text holds the class name, and the fields carry the namespace and
	/// the checks computed in loadTree, so bOK_Click needs no second reflection pass.
	/// </summary>
	public class SynapseTreeNode : System.Windows.Forms.TreeNode
	{
		public string Namespace;
		public bool HasImplemented;
		public bool HasConstructor;
		public bool HasFunctions;

		public SynapseTreeNode(string cls, string nsp, bool hasImplemented, bool hasConstructor, bool hasFunctions, int imageIndex)
			:base(cls)
		{
			// Class leaves always use image 1, while namespace nodes are created with image 0.
			this.ImageIndex = 1;
			this.SelectedImageIndex = 1;

			Namespace = nsp;
			HasImplemented = hasImplemented;
			HasConstructor = hasConstructor;
			HasFunctions = hasFunctions;
		}
	}
}
