/*
 * Lets the user review and edit the order in which an assembly's parts are welded, in a tree and a
 * dependency list, while the 3D model shows the order as colour. Initialize gets clusters, hidden
 * parts and dependencies from PartOrder, builds the tree (main part, then one node per cluster,
 * then its parts), and recolours each part by its position in its cluster. Each weld takes the
 * colour of the part it is ordered with. Every original colour is kept in mProperColors so
 * RestoreDisplay can put it back. Edits set mModified and recolour the welds from the tree's
 * current order. SaveChanges executes and queues a PartOrder command only when something changed,
 * and GetCommand merges the queued commands and empties the queue.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TALLENEX.Applications.StruWalker.Controls.Welding;
using TALLENEX.Shared.Controls;
using TALLENEX.Shared.StruCad;
using TALLENEX.Shared.Utility.Commands;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using TALLENEX.Shared.Graphics3D;

namespace TALLENEX.Applications.StruWalker.Controls
{
	public partial class PartOrderControl : BaseToolControl
	{
		/// <summary>
		/// Width and height in pixels of the colour swatch drawn left of each part node.
		/// </summary>
		private const int ImageSize = 16;

		#region ================== Variables

		/// <summary>
		/// Commands from SaveChanges or AddCommand, held until GetCommand merges and clears them.
		/// </summary>
		private List<ICommand> mCommandList = new List<ICommand>();
		private AssemblyWelding mAssemblyWelding = null;

		/// <summary>
		/// Colour each entity had before this control first recoloured it; an entry is added only
		/// once, so later recolouring never overwrites the original that RestoreDisplay writes
		/// back.
		/// </summary>
		private Dictionary<Entity, Color> mProperColors = null;

		private PartOrder mPartOrder = null;
		/// <summary>
		/// Rebuilt by PopulateTree; ColorClusters indexes it directly, so the tree must be filled
		/// before clusters are coloured.
		/// </summary>
		private Dictionary<Entity, UltraTreeNode> mEntityNodes = new Dictionary<Entity, UltraTreeNode>();
		/// <summary>
		/// Set by FindPartOrder and passed to ClearAllAttributes when saving.
		/// </summary>
		private AssemblyInstance mDataInstance = null;

		/// <summary>
		/// Parts and welds hidden while the control is active; RestoreDisplay shows them again.
		/// </summary>
		private List<Entity> mOtherParts = new List<Entity>();
		private List<Dependency> mDependencyList = new List<Dependency>();

		/// <summary>
		/// Set by every edit and by toggling Accepted; SaveChanges writes nothing while it is
		/// false.
		/// </summary>
		private bool mModified = false;

		#endregion

		#region ================== Control Constructor

		public PartOrderControl()
		{
			InitializeComponent();

			mPartOrder = new PartOrder();
		}

		#endregion

		/// <summary>
		/// Up, Down and Remove start disabled until a selection enables them, and mModified ends
		/// false because loading is not an edit.
		/// </summary>
		public void Initialize(AssemblyWelding assemblyWelding)
		{
			mToolbarsManager.Tools["Up"].SharedProps.Enabled = false;
			mToolbarsManager.Tools["Down"].SharedProps.Enabled = false;
			mToolbarsManager.Tools["Remove"].SharedProps.Enabled = false;

			mProperColors = new Dictionary<Entity, Color>();

			mAssemblyWelding = assemblyWelding;
			List<PartCluster> clusterList = new List<PartCluster>();
			mOtherParts.Clear();
			mDependencyList.Clear();

			// Fills the three lists passed in, which are cleared above so a second Initialize does
			// not append to the first.
			PartOrder.Status status = mPartOrder.FindPartOrder(mAssemblyWelding, out mDataInstance, clusterList, mOtherParts, mDependencyList);
			var acceptedTool = mToolbarsManager.Tools["Accepted"] as StateButtonTool;
			acceptedTool.Checked = (status == PartOrder.Status.Accepted);

			Entity mainPart = mAssemblyWelding.GetMainPart(mAssemblyWelding.CurrentAssembly);

			// Must come before ColorClusters, which looks up each part's node in mEntityNodes.
			PopulateTree(mainPart, clusterList);
			mOtherParts.ForEach(OtherPart => OtherPart.ShowFaces = false);

			Dictionary<Weld, Entity> weldOrder = mPartOrder.OrderWelds(mAssemblyWelding, clusterList, mDependencyList);

			ColorClusters(mainPart, clusterList);
			ColorWeldOrder(weldOrder);
			PopulateDependencyList();

			mModified = false;
		}

		/// <summary>
		/// Parts without a node in the tree are ignored.
		/// </summary>
		public void SelectPart(Entity part)
		{
			UltraTreeNode node = null;
			if (mEntityNodes.TryGetValue(part, out node))
			{
				node.Selected = true;
			}
		}

		/// <summary>
		/// Reads the clusters back in their current display order, so Up/Down moves are reflected;
		/// a cluster node with no part children yields an empty cluster.
		/// </summary>
		private List<PartCluster> ClustersFromTree()
		{
			List<PartCluster> list = new List<PartCluster>();

			var rootNode = mPartOrderView.Nodes[0];
			foreach (var subNode in rootNode.Nodes)
			{
				PartCluster cluster = new PartCluster();
				foreach (var childNode in subNode.Nodes)
				{
					if (childNode.Tag is Entity)
					{
						cluster.Parts.Add(childNode.Tag as Entity);
					}
				}
				list.Add(cluster);
			}

			return list;
		}

		/// <summary>
		/// Existing attributes are cleared before new ones are made from the tree order, the
		/// Accepted state and the dependencies; the resulting command is executed and queued. The
		/// display is restored whether or not anything was saved.
		/// </summary>
		public void SaveChanges()
		{
			if (mModified)
			{
				List<PartCluster> clusters = ClustersFromTree();

				var acceptedTool = mToolbarsManager.Tools["Accepted"] as StateButtonTool;
				PartOrder.Status status = acceptedTool.Checked ? PartOrder.Status.Accepted : PartOrder.Status.ClusterOrder;


				mPartOrder.ClearAllAttributes(mAssemblyWelding, mDataInstance);
				mPartOrder.CreateAttributeCommands(mAssemblyWelding.CurrentAssembly, status, clusters, mDependencyList, mAssemblyWelding);
				ICommand command = mPartOrder.CreateCommand(string.Empty);
				command.Execute();
				mCommandList.Add(command);

			}

			RestoreDisplay();
		}

		public void RestoreDisplay()
		{
			mOtherParts.ForEach(OtherPart => OtherPart.ShowFaces = true);

			foreach (var colorInfo in mProperColors)
			{
				colorInfo.Key.DisplayColor = colorInfo.Value;
			}

			mStruWalkerControl.View3DControl.Invalidate();
		}

		/// <summary>
		/// Returns null when nothing is queued; otherwise merges the queue under the assembly mark
		/// and clears it, so an immediate second call returns null.
		/// </summary>
		public ICommand GetCommand(AssemblyWelding assemblyWelding)
		{
			if (mCommandList.Count > 0)
			{
				ICommand command = null;
				command = PartOrder.CreateEditCommand(mCommandList, assemblyWelding.AssemblyMark);
				mCommandList.Clear();
				return command;
			}
			return null;
		}

		public void AddCommand(ICommand command)
		{
			mCommandList.Add(command);
		}

		/// <summary>
		/// Insert is a toggle: checked starts the 3D dependency picking tool with
		/// OnDependencyCompleted as callback, unchecked returns to single selection.
		/// </summary>
		private void InsertDependency()
		{
			StateButtonTool insertTool = mToolbarsManager.Tools["Insert"] as StateButtonTool;
			if (insertTool.Checked)
			{
				WeldDependencyTool dependencyTool = new WeldDependencyTool(mStruWalkerControl, mAssemblyWelding.CurrentAssembly, OnDependencyCompleted);
				mStruWalkerControl.View3DControl.SelectUserTool(dependencyTool);
				mStruWalkerControl.ClearSelection();
			}
			else
			{
				mStruWalkerControl.View3DControl.SelectSingleSelectTool();
			}
		}

		/// <summary>
		/// Always unchecks Insert; a null dependency changes nothing else, and a duplicate by
		/// DependencyComparer only shows a warning.
		/// </summary>
		private void OnDependencyCompleted(Dependency dependency)
		{
			var insertTool = mToolbarsManager.Tools["Insert"] as StateButtonTool;
			insertTool.Checked = false;

			if (dependency != null)
			{
				if (mDependencyList.Contains(dependency, new DependencyComparer()))
				{
					mStruWalkerControl.View3DControl.Invalidate();
					System.Windows.Forms.MessageBox.Show("Dependency already exists", StruCadSystemStrings.WarningCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
					return;
				}

				mDependencyList.Add(dependency);
				mModified = true;
				ColorWelds();

				var item = AddDependencyItem(dependency);
				mDependencyView.SelectedItems.Add(item);
			}
		}

		/// <summary>
		/// After removal the item that moved into the freed index is selected: removing item 1 of
		/// 0..3 selects the former item 2, while removing the last item selects nothing.
		/// </summary>
		private void RemoveDependency()
		{
			if (mDependencyView.SelectedItems.Count == 1)
			{
				var item = mDependencyView.SelectedItems.First;
				int index = item.Index;
				mDependencyView.Items.Remove(item);
				mDependencyList.Remove(item.Tag as Dependency);

				if (index < mDependencyView.Items.Count)
				{
					mDependencyView.SelectedItems.Add(mDependencyView.Items[index]);
				}

				mModified = true;
				ColorWelds();
			}
		}

		/// <summary>
		/// The key joins the weld's and part's ids; the text names the weld's main and secondary
		/// part marks, the sub item the dependent part, and inactive dependencies show grey.
		/// </summary>
		private UltraListViewItem AddDependencyItem(Dependency dependency)
		{
			string key1 = mAssemblyWelding.GetPartId(dependency.Weld);
			string key2 = mAssemblyWelding.GetPartId(dependency.Part);
			string text = string.Format("{0} to {1}", mAssemblyWelding.GetPartMark(dependency.Weld.MainPart), mAssemblyWelding.GetPartMark(dependency.Weld.SecondaryPart));

			var item = mDependencyView.Items.Add(key1+key2, text);
			item.SubItems[0].Value = mAssemblyWelding.GetPartMark(dependency.Part);
			item.Tag = dependency;
			item.Appearance.Image = null;

			if (!dependency.Active)
			{
				item.Appearance.ForeColor = Color.Gray;
			}

			return item;
		}

		private void PopulateDependencyList()
		{
			mDependencyView.Items.Clear();

			foreach (var dependency in mDependencyList)
			{
				AddDependencyItem(dependency);
			}
		}

		private void PopulateTree(Entity mainPart, List<PartCluster> clusterList)
		{
			mEntityNodes.Clear();
			mPartOrderView.Nodes.Clear();
			string text = mAssemblyWelding.GetPartMark(mainPart);

			// Dictionary.Add throws if the same part appears twice, so the main part and clusters
			// must not share parts.
			UltraTreeNode rootNode = mPartOrderView.Nodes.Add(mAssemblyWelding.GetPartId(mainPart), mAssemblyWelding.GetPartMark(mainPart));
			rootNode.Tag = mainPart;
			mEntityNodes.Add(mainPart, rootNode);

			foreach (PartCluster cluster in clusterList)
			{
				string label = string.Format("Part Group {0}", cluster.Label);
				var node = rootNode.Nodes.Add(cluster.Label, label);

				foreach (Entity part in cluster.Parts)
				{
					var rootSubNode = node.Nodes.Add(mAssemblyWelding.GetPartId(part), mAssemblyWelding.GetPartMark(part));
					rootSubNode.Tag = part;
					mEntityNodes.Add(part, rootSubNode);
				}
			}
			mPartOrderView.ExpandAll();
		}

		/// <summary>
		/// The main part is white; the palette has at least 6 entries, or one more than the largest
		/// cluster, because index 0 is white. With clusters of 3 and 7 parts it has 8 colours, and
		/// the part at position i in any cluster gets colour i+1, so equal positions share a
		/// colour.
		/// </summary>
		private void ColorClusters(Entity mainPart, List<PartCluster> clusterList)
		{
			if (!mProperColors.ContainsKey(mainPart))
			{
				mProperColors.Add(mainPart, mainPart.DisplayColor);
			}
			mainPart.DisplayColor = Color.White;

			int maxNumber = 6;
			foreach (var cluster in clusterList)
			{
				maxNumber = Math.Max(maxNumber, cluster.Parts.Count + 1);
			}
			var colors = GenerateColors(maxNumber, 0.64, 0.64);

			var imageSize = new Size(ImageSize, ImageSize);
			var images = CreateImages(imageSize, colors);
			List<Entity> colorList = new List<Entity>();
			foreach (var cluster in clusterList)
			{
				for (int index = 0; index < cluster.Parts.Count; index++)
				{
					var part = cluster.Parts[index];
					if (!mProperColors.ContainsKey(part))
					{
						mProperColors.Add(part, part.DisplayColor);
					}

					part.ShowFaces = true;
					part.DisplayColor = colors[index + 1];
					var node = mEntityNodes[part];
					node.LeftImages.Add(images[index + 1]);
					colorList.Add(part);
				}
			}

			mStruWalkerControl.View3DControl.Invalidate();
		}

		/// <summary>
		/// A weld mapped to null is hidden and counted among the other parts; otherwise it is shown
		/// and given its part's colour, its original colour saved first.
		/// </summary>
		private void ColorWeldOrder(Dictionary<Weld, Entity> weldOrder)
		{
			foreach (var info in weldOrder)
			{
				if (info.Value == null)
				{
					(info.Key as Entity).ShowFaces = false;
					mOtherParts.Add(info.Key);
				}
				else
				{
					(info.Key as Entity).ShowFaces = true;
					mOtherParts.Remove(info.Key);
					if (!mProperColors.ContainsKey(info.Key))
					{
						mProperColors.Add(info.Key, (info.Key as Entity).DisplayColor);
					}
					(info.Key as Entity).DisplayColor = info.Value.DisplayColor;
				}
			}
		}

		#region ================== Control Methods

		/// <summary>
		/// Recomputes the order from scratch, replacing mDependencyList, and hides every assembly
		/// part that is neither the main part nor in a cluster; it counts as an edit so the result
		/// is saved.
		/// </summary>
		private void Reset()
		{
			this.mModified = true;

			List<PartCluster> clusterList = null;
			mPartOrder.CalculatePartOrder(mAssemblyWelding, out clusterList, out mDependencyList);
			Entity mainPart = mAssemblyWelding.GetMainPart(mAssemblyWelding.CurrentAssembly);
			mOtherParts = mAssemblyWelding.GetAssemblyParts(mAssemblyWelding.CurrentAssembly);
			mOtherParts.Remove(mainPart);
			foreach (PartCluster cluster in clusterList)
			{
				cluster.Parts.ForEach(part => mOtherParts.Remove(part));
			}

			PopulateTree(mainPart, clusterList);
			mOtherParts.ForEach(other => other.ShowFaces = false);


			Dictionary<Weld, Entity> weldOrder = mPartOrder.OrderWelds(mAssemblyWelding, clusterList, mDependencyList);
			PopulateDependencyList();
			ColorClusters(mainPart, clusterList);
			ColorWeldOrder(weldOrder);

		}

		/// <summary>
		/// node2 is moved to just before node1, so callers pass the upper node first. With A, B, C
		/// and B selected, Up calls Swap(A, B) and gives B, A, C. The selection of node2 is saved
		/// and set again after the move. Two part nodes also swap colour and swatch, so colour
		/// stays tied to position; cluster nodes carry no entity and only change order.
		/// </summary>
		private void Swap(UltraTreeNode node1, UltraTreeNode node2)
		{
			this.mModified = true;

			UltraTreeNode parent = node1.Parent;
			var selected = node2.Selected;
			parent.Nodes.Remove(node2);
			parent.Nodes.Insert(parent.Nodes.IndexOf(node1), node2);
			node2.Selected = selected;

			Entity part1 = node1.Tag as Entity;
			Entity part2 = node2.Tag as Entity;

			if (part1 != null && part2 != null)
			{
				Color temp = part1.DisplayColor;
				part1.DisplayColor = part2.DisplayColor;
				part2.DisplayColor = temp;

				var tempImage = node1.LeftImages[0];
				node1.LeftImages.Clear();
				node1.LeftImages.Add(node2.LeftImages[0]);
				node2.LeftImages.Clear();
				node2.LeftImages.Add(tempImage);

				mPartOrderView.Invalidate();
			}

			ColorWelds();
			PopulateDependencyList();

			EnableButtons();
		}

		/// <summary>
		/// Weld colours follow the tree's current order, not the one last loaded.
		/// </summary>
		private void ColorWelds()
		{
			var clusters = this.ClustersFromTree();
			var order = this.mPartOrder.OrderWelds(mAssemblyWelding, clusters, this.mDependencyList);
			this.ColorWeldOrder(order);
			mStruWalkerControl.View3DControl.Invalidate();
		}

		/// <summary>
		/// Up needs a previous sibling and Down a next one; with no single selection both are off.
		/// </summary>
		private void EnableButtons()
		{
			if (mPartOrderView.SelectedNodes.Count == 1)
			{
				var node = mPartOrderView.SelectedNodes[0];
				mToolbarsManager.Tools["Up"].SharedProps.Enabled = node.GetSibling(NodePosition.Previous) != null;
				mToolbarsManager.Tools["Down"].SharedProps.Enabled = node.GetSibling(NodePosition.Next) != null;
			}
			else
			{
				mToolbarsManager.Tools["Up"].SharedProps.Enabled = false;
				mToolbarsManager.Tools["Down"].SharedProps.Enabled = false;
			}
		}

		/// <summary>
		/// The border is drawn one pixel short in each direction so it lies inside the bitmap.
		/// </summary>
		private static Image[] CreateImages(Size size, Color[] colors)
		{
			var images = new Bitmap[colors.Length];
			for (int index = 0; index < colors.Length; index++)
			{
				images[index] = new Bitmap(size.Width, size.Height);

				using (var graphics = Graphics.FromImage(images[index]))
				{
					var brush = new SolidBrush(colors[index]);
					graphics.FillRectangle(brush, 0, 0, size.Width, size.Height);
					brush.Dispose();
					graphics.DrawRectangle(Pens.Black, 0, 0, size.Width - 1, size.Height - 1);
				}
			}

			return images;
		}

		/// <summary>
		/// Index 0 is white; indexes 1 to number-1 spread hue evenly from 0 to 0.666. For 6 colours
		/// the hues are 0, 0.1665, 0.333, 0.4995 and 0.666. ColorClusters passes at least 6, so the
		/// divisor is at least 4.
		/// </summary>
		private static Color[] GenerateColors(int number, double saturation, double brightness)
		{
			Color[] colors = new Color[number];

			colors[0] = Color.White;
			for (int index = 1; index < number; index++)
			{
				double hue = 0.666 * (Convert.ToDouble(index - 1) / (number - 2));
				colors[index] = CreateColor(hue, saturation, brightness);
			}

			return colors;
		}

		/// <summary>
		/// Converts hue, saturation and luminosity, each from 0 to 1, to RGB by the usual piecewise
		/// rule, with channels offset by +1/3, 0 and -1/3 of hue. For hue 0 and 0.64, 0.64: temp2
		/// is 0.8704 and temp1 0.4096, red takes temp2 and green and blue take temp1, giving (221,
		/// 104, 104).
		/// </summary>
		private static Color CreateColor(double hue, double saturation, double luminosity)
		{
			double red = 0.0, green = 0.0, blue = 0.0;
			if (luminosity == 0.0f)
			{
				red = green = blue = 0.0f;
			}
			else
			{
				if (saturation == 0.0)
				{
					red = green = blue = luminosity;
				}
				else
				{
					double temp2 = luminosity <= 0.5 ? luminosity * (1.0 + saturation) : luminosity + saturation - luminosity * saturation;
					double temp1 = 2.0f * luminosity - temp2;

					// Offsets are wrapped back into 0..1 in the loop before the piecewise test.
					double[] temp3 = new double[] { hue + (1 / 3.0), hue, hue - (1 / 3.0) };
					double[] values = new double[3];
					for (int index = 0; index < 3; index++)
					{
						if (temp3[index] < 0.0)
						{
							temp3[index] += 1;
						}
						if (temp3[index] > 1.0)
						{
							temp3[index] -= 1;
						}

						if ((6.0 * temp3[index]) < 1.0)
						{
							values[index] = temp1 + (temp2 - temp1) * temp3[index] * 6;
						}
						else if ((2.0 * temp3[index]) < 1.0)
						{
							values[index] = temp2;
						}
						else if ((3.0 * temp3[index]) < 2.0)
						{
							values[index] = temp1 + (temp2 - temp1) * ((2 / 3.0) - temp3[index]) * 6;
						}
						else
						{
							values[index] = temp1;
						}
					}

					red = values[0];
					green = values[1];
					blue = values[2];
				}
			}

			Color color = Color.FromArgb((int)(255 * red), (int)(255 * green), (int)(255 * blue));

			return color;
		}

		#endregion

		#region ================== Event Handling

		/// <summary>
		/// The 3D selection is cleared only when the control has focus and a part node was picked;
		/// the buttons are updated on any selection change.
		/// </summary>
		private void PartOrderView_AfterSelect(object sender, Infragistics.Win.UltraWinTree.SelectEventArgs e)
		{
			if (e.NewSelections.Count == 1)
			{
				var node = e.NewSelections[0];
				if (ContainsFocus && node.Tag is Entity)
				{
					mStruWalkerControl.ClearSelection();
					mStruWalkerControl.View3DControl.Invalidate();
				}
			}

			EnableButtons();
		}

		/// <summary>
		/// Up and Down rely on EnableButtons keeping them disabled when the needed sibling is
		/// missing. Accepted only marks a change; its checked state is read in SaveChanges.
		/// </summary>
		private void ToolbarsManager_ToolClick(object sender, ToolClickEventArgs e)
		{
			switch (e.Tool.Key)
			{
				case "Up":
					if (mPartOrderView.SelectedNodes.Count == 1)
					{
						var node1 = mPartOrderView.SelectedNodes[0];
						var node2 = node1.GetSibling(Infragistics.Win.UltraWinTree.NodePosition.Previous);
						Swap(node2, node1);
					}
					break;
				case "Down":
					if (mPartOrderView.SelectedNodes.Count == 1)
					{
						var node1 = mPartOrderView.SelectedNodes[0];
						var node2 = node1.GetSibling(Infragistics.Win.UltraWinTree.NodePosition.Next);
						Swap(node1, node2);
					}
					break;
				case "Reset":
					Reset();
					break;
				case "Accepted":
					mModified = true;
					break;

				case "Insert":
					InsertDependency();
					break;

				case "Remove":
					RemoveDependency();
					break;
			}
		}

		/// <summary>
		/// Highlights in the 3D view the weld and part of each selected dependency, after clearing
		/// the previous selection.
		/// </summary>
		private void DependencyView_ItemSelectionChanged(object sender, ItemSelectionChangedEventArgs e)
		{
			mToolbarsManager.Tools["Remove"].SharedProps.Enabled = (e.SelectedItems.Count > 0);
			mStruWalkerControl.ClearSelection();

			foreach (var item in e.SelectedItems)
			{
				var dependency = item.Tag as Dependency;
				dependency.Weld.Selected = true;
				dependency.Part.Selected = true;
			}

			mStruWalkerControl.Invalidate();
		}

		#endregion



	}
}
