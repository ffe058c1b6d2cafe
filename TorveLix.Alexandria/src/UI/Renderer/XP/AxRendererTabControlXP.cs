/*
 * Lays out and paints the tab strip of an AxTabControl. PaintTabPanel first runs the layout passes
 * in order: fit lengths along the strip, then rectangles, then which text and icon fit. It then
 * draws the pane border and each tab. Per-tab layout results are written onto each tab flap
 * through IAxTabFlapDrawInformation and read back when drawing. The only shared per-control state
 * is the AxDrawInformation object that AttachTabControl creates and stores on the
 * AxTabControlObjects, so AttachTabControl must run before any layout or paint call. Measuring and
 * drawing both use one 8pt Arial font, so the computed widths match the painted text.
 */
namespace TorveLix.Alexandria.UI.Renderer.XP {
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	using TorveLix.Alexandria.Drawing;
	using TorveLix.Alexandria.UI.Tab;

	/// <summary>
	/// One instance serves one tab control at a time. Tabs run along the strip axis, which is the
	/// panel width when TabPaneIsHorizontal and the panel height otherwise, and every "length" or
	/// "position" below is measured on that axis.
	/// </summary>
	public class AxRendererTabControlXP : IAxRendererTabControl, IAxRenderer {

		/// <summary>
		/// Gap in pixels before the summary tab, after the summary tab and after the last page tab;
		/// page tabs themselves sit edge to edge.
		/// </summary>
		private const int TabSpacing = 4;
		/// <summary>
		/// Inset in pixels on the cross axis and around a tab's content; many drawing coordinates
		/// are sums of this value.
		/// </summary>
		private const int TabPadding = 2;
		private const int TabMargin = -1;

		private AxTabControl _tabControl;
		/// <summary>
		/// Used both by MeasureString during layout and by DrawString during painting, so the
		/// fitted text widths stay consistent with what is drawn.
		/// </summary>
		private Font _tabFont = new Font("arial", 8);

		public AxRendererTabControlXP() {
		}

		/// <summary>
		/// Runs under the shared lock so that the renderer assignment and the new draw information
		/// appear together to other threads that use the same lock.
		/// </summary>
		public void AttachTabControl(AxTabControlObjects tabControlObjects) {
			lock (tabControlObjects.Lock) {
				this._tabControl = tabControlObjects.TabControl;
				// An existing renderer is kept; this instance only installs itself when the
				// control has none.
				if (this._tabControl.Renderer == null) {
					this._tabControl.Renderer = this;
				}
				// Every attach replaces any earlier AxDrawInformation on these objects, which
				// resets StartPosition to 0 until the next layout pass.
				this.CreateDrawInformation(tabControlObjects);
			}
		}

		public void OnAddTabPage(Object @object, int position) {
		}

		public void DetachTabControl(AxTabControlObjects tabControlObjects) {
		}

		/// <summary>
		/// The order matters: rectangles and text or icon fitting both read the DiPosition and
		/// DiLength values that CalculateTabBestFit writes first.
		/// </summary>
		public void AdjustTabFlapLayout(AxTabControlObjects tabControlObjects, PaintEventArgs pe) {
			this.CalculateTabBestFit(tabControlObjects, pe);
			this.CalculateTabRectangles(tabControlObjects);
			this.CalculateTabTextIconVisibility(tabControlObjects, pe);
		}

		/// <summary>
		/// Layout is recomputed on every paint, so changes in panel size, text or images show up
		/// without a separate invalidation step.
		/// </summary>
		public void PaintTabPanel(AxTabControlObjects tabControlObjects, PaintEventArgs pe) {
			this.AdjustTabFlapLayout(tabControlObjects, pe);
			AxTabControl tabControl = tabControlObjects.TabControl;
			AxTabControlPanel tabPanel = tabControlObjects.TabPanel;

			//
			// tab pane border.
			// 

			switch (tabControl.Alignment) {
				// The border is drawn on the side facing the page content. For Bottom it sits at
				// the top edge: a 2 px Control strip, a dark line at y = 2, and the inset
				// background starting at y = 3.
				case AxTabAlignment.Bottom:
					// tab pane border.
					pe.Graphics.FillRectangle(SystemBrushes.Control, 0, 0, tabPanel.Width, 2);
					pe.Graphics.DrawLine(SystemPens.ControlDarkDark, 1, 2, tabPanel.Width - 1, 2);
					pe.Graphics.DrawLine(SystemPens.Control, 0, 0, 0, tabPanel.Height);
					pe.Graphics.DrawLine(SystemPens.Control, tabPanel.Width - 1, 0, tabPanel.Width - 1, tabPanel.Height);
					// tab pane background.
					pe.Graphics.FillRectangle(AxSystemColors.ControlInset.Brush, 1, 3, tabPanel.Width - 1, tabPanel.Height - 1);
					break;

				case AxTabAlignment.Left:
					// tab pane border.
					pe.Graphics.FillRectangle(SystemBrushes.Control, tabPanel.Width - 2, 0, 2, tabPanel.Height);
					pe.Graphics.DrawLine(SystemPens.ControlDarkDark, tabPanel.Width-3, 1, tabPanel.Width-3, tabPanel.Height-1);
					pe.Graphics.DrawLine(SystemPens.Control, 0, 0, tabPanel.Width, 0);
					pe.Graphics.DrawLine(SystemPens.Control, 0, tabPanel.Height-1, tabPanel.Width, tabPanel.Height-1);
					// tab pane background.
					pe.Graphics.FillRectangle(AxSystemColors.ControlInset.Brush, 0, 1, tabPanel.Width -3, tabPanel.Height-2);
					break;

				case AxTabAlignment.Right:
					// tab pane border.
					pe.Graphics.FillRectangle(SystemBrushes.Control, 0, 0, 2, tabPanel.Height);
					pe.Graphics.DrawLine(SystemPens.ControlDarkDark, 2, 1, 2, tabPanel.Height-1);
					pe.Graphics.DrawLine(SystemPens.Control, 0, 0, tabPanel.Width, 0);
					pe.Graphics.DrawLine(SystemPens.Control, 0, tabPanel.Height - 1, tabPanel.Width, tabPanel.Height - 1);
					// tab pane background.
					pe.Graphics.FillRectangle(AxSystemColors.ControlInset.Brush, 3, 1, tabPanel.Width -3, tabPanel.Height-2);
					break;

				// Mirror of the Bottom case: the border sits at the bottom edge, with a light line
				// at Height - 3 and the inset background filling from y = 0 down to that line.
				case AxTabAlignment.Top:
					// tab pane border.
					pe.Graphics.FillRectangle(SystemBrushes.Control, 0, tabPanel.Height - 2, tabPanel.Width, tabPanel.Height - 4);
					pe.Graphics.DrawLine(SystemPens.ControlLightLight, 1, tabPanel.Height - 3, tabPanel.Width -1, tabPanel.Height - 3);
					pe.Graphics.DrawLine(SystemPens.Control, 0, tabPanel.Height -1 , 0, 0);
					pe.Graphics.DrawLine(SystemPens.Control, tabPanel.Width - 1, tabPanel.Height - 1, tabPanel.Width-1, 0);
					// tab pane background.
					pe.Graphics.FillRectangle(AxSystemColors.ControlInset.Brush, 1, 0, tabPanel.Width -1, tabPanel.Height - 3);
					break;
			}
			

			//
			// draw tab summary.
			//

			this.DrawTab(tabControlObjects, tabControl.TabSummary, pe, tabControl.TabSummary.TabFlap.Selected, false);

			//
			// draw tab pages.
			//

			// draw individual tab.

			bool previousSelected = false;

			// Only visible page tabs are drawn. The summary tab's selection is not carried into
			// previousSelected, so the first page tab always starts with previousSelected false.
			foreach (AxTabPage tabPage in tabControl.TabPages) {
				if (tabPage.TabFlap.Visible) {
					// Selection is tested against the SelectedTabPages collection rather than a
					// single index, so several neighbouring tabs can be drawn selected.
					bool selected = tabControl.SelectedTabPages.Contains(tabPage);
					this.DrawTab(tabControlObjects, tabPage, pe, selected, previousSelected);
					// Passes this tab's state to the next visible tab, so that DrawTab can pick
					// the edge line shared by two adjacent tabs.
					previousSelected = selected;
				}
			}
		}

		//
		// helper methods.
		//

		protected void CalculateTabRectangles(AxTabControlObjects tabControlObjects) {
			AxTabControl tabControl = tabControlObjects.TabControl;
			Rectangle tabPanelBounds = tabControlObjects.TabPanel.Bounds;
			AxTabFlap tabFlap;
			IAxTabFlapDrawInformation drawInformation;

			// Only page tabs get DiBounds; the summary tab keeps its position and length, but no
			// rectangle is set for it here.
			foreach (AxTabPage tabPage in tabControl.TabPages) {
				tabFlap = tabPage.TabFlap;
				if ( tabFlap.Visible ) {
					drawInformation = GetDrawInformation(tabFlap);
					switch (tabControl.Alignment) {
						case AxTabAlignment.Top:
						case AxTabAlignment.Bottom:
							// Horizontal strips: x and width come from the fitted position and
							// length, and the tab is inset by TabPadding on the top and bottom.
							// For example, a 24 px high panel gives a rectangle at y = 2 that is
							// 20 px high.
							drawInformation.DiBounds = new Rectangle(
								drawInformation.DiPosition,
								AxRendererTabControlXP.TabPadding,
								drawInformation.DiLength,
								tabPanelBounds.Height - 2 * AxRendererTabControlXP.TabPadding);
							break;
						case AxTabAlignment.Left:
						case AxTabAlignment.Right:
							// Vertical strips swap the axes: y and height come from the fitted
							// values, and the width is inset by TabPadding on the left and right.
							drawInformation.DiBounds = new Rectangle(
								AxRendererTabControlXP.TabPadding,
								drawInformation.DiPosition,
								tabPanelBounds.Width - 2 * AxRendererTabControlXP.TabPadding,
								drawInformation.DiLength);
							break;
					}
				}
			}
		}


		/// <summary>
		/// First gives each tab its natural length and lays the tabs out end to end. If the strip
		/// overflows, it repeatedly takes the longest tabs out of the fixed set and gives each
		/// taken-out tab an equal share of the space that is left.
		/// </summary>
		protected void CalculateTabBestFit(AxTabControlObjects tabControlObjects, PaintEventArgs pe) {
			AxTabControl tabControl = tabControlObjects.TabControl;
			AxTabControlPanel tabPanel = tabControlObjects.TabPanel;
			AxDrawInformation drawInformation = GetDrawInformation(tabControlObjects);
			// All fitting works on this single axis length, so one algorithm covers both
			// horizontal and vertical strips.
			int tabPanelLength = tabControl.TabPaneIsHorizontal ? tabPanel.Width : tabPanel.Height;

			//
			// Assign the initial tab lengths.
			//

			IAxTabFlapDrawInformation drawInformationTabSummary = GetDrawInformation(tabControl.TabSummary.TabFlap);
			// The summary tab is limited to the strip length minus the spacing at both ends. Its
			// text is passed as null, so only its image is measured.
			int tabPosition = AxRendererTabControlXP.TabSpacing;
			if (tabControl.TabSummary.TabFlap.Visible) {
				drawInformationTabSummary.DiPosition = tabPosition;
				drawInformationTabSummary.DiLength = this.CalculateTabWidth(tabControlObjects, pe, tabControl.TabSummary.TabFlap.Image, null, tabPanelLength - 2 * AxRendererTabControlXP.TabSpacing);
				tabPosition += drawInformationTabSummary.DiLength + AxRendererTabControlXP.TabSpacing;
			}
			// Remembers where the page tabs start so that the redistribution pass can lay them out
			// again from that point.
			drawInformation.StartPosition = tabPosition;
			IAxTabFlapDrawInformation drawInformationTabPage;
			foreach (AxTabPage tabPage in tabControl.TabPages) {
				if (tabPage.TabFlap.Visible) {
					drawInformationTabPage = GetDrawInformation(tabPage.TabFlap);
					drawInformationTabPage.DiPosition = tabPosition;
					// Page tabs are measured without a limit, so CalculateTabWidth always returns
					// their full natural length here.
					drawInformationTabPage.DiLength = this.CalculateTabWidth(tabControlObjects, pe, tabPage.TabFlap.Image, tabPage.TabFlap.Text, Int32.MaxValue);
					tabPosition += drawInformationTabPage.DiLength;
				}
			}
			// Adds trailing spacing. Example: a 200 px strip with no summary and tabs of 100, 80
			// and 30 gives 4 + 210 + 4 = 218, which does not fit.
			tabPosition += AxRendererTabControlXP.TabSpacing;
			if (tabPosition <= tabPanelLength) return;


			//
			// Reduce all the tab lengths so they all fit inside of the tab pane.
			//

			// clone tab lengths.
			IAxTabFlapDrawInformation temp;
			// DiLengthTemp starts as a copy of each length. The loop below sets it to 0 to mark a
			// tab as taken out, while DiLength keeps the natural length for comparison.
			foreach (AxTabPage tabPage in tabControl.TabPages) {
				if (tabPage.TabFlap.Visible) {
					temp = GetDrawInformation(tabPage.TabFlap);
					temp.DiLengthTemp = temp.DiLength;
				}
			}

			int noneOfTheTabsFit = 0;
			int reductionPerTab = 0;
			int maxTabSize = Int32.MaxValue;
			IAxTabFlapDrawInformation temp2;
			// Trace of the 218 px example. Pass one removes nothing, because no length equals
			// Int32.MaxValue, and finds max = 100. Pass two removes the 100 tab, so the count is 1
			// and the position drops to 118. The new max is 80 and the share is (200 - 118) / 1 =
			// 82. Since 80 < 82 the loop stops.
			while ( true ) {

				// Exit when every tab has been taken out, since the largest remaining DiLengthTemp
				// is then 0.
				if (maxTabSize == 0) {
					break;
				}

				// remove too big tab headers.
				foreach (AxTabPage tabPage in tabControl.TabPages) {
					if (tabPage.TabFlap.Visible) {
						temp = GetDrawInformation(tabPage.TabFlap);
						// Takes out every tab whose natural length equals the current maximum, so
						// tabs of equal length are removed together in one pass.
						if (maxTabSize == temp.DiLength) {
							temp.DiLengthTemp = 0;
							noneOfTheTabsFit ++;
							tabPosition -= maxTabSize;
						}
					}
				}

				// find new maxTabSize.
				maxTabSize = 0;
				foreach (AxTabPage tabPage in tabControl.TabPages) {
					if (tabPage.TabFlap.Visible) {
						temp2 = GetDrawInformation(tabPage.TabFlap);
						if (maxTabSize < temp2.DiLengthTemp) {
							maxTabSize = temp2.DiLengthTemp;
						}
					}
				}
				
				// calulate reduction for each tab.
				if (noneOfTheTabsFit > 0) {
					// Share for each taken-out tab is the space left in the strip after the
					// remaining fixed tabs and the spacings. Integer division drops the remainder,
					// so the strip can end a few pixels short.
					reductionPerTab = (tabPanelLength - tabPosition) / noneOfTheTabsFit;
				}
				
				// Stops once every remaining tab is shorter than the share, so no taken-out tab
				// ends up shorter than a tab that kept its natural length.
				if ( maxTabSize < reductionPerTab ) {
					break;
				}
			}

			tabPosition= drawInformation.StartPosition;
			// A negative share, which happens when even the fixed tabs overflow, is clamped so
			// that taken-out tabs get length 0, and DrawTab then skips them.
			if (reductionPerTab < 0) {
				reductionPerTab = 0;
			}
			foreach (AxTabPage tabPage in tabControl.TabPages) {
				if (tabPage.TabFlap.Visible) {
					temp2 = GetDrawInformation(tabPage.TabFlap);
					// Tabs whose natural length was already 0 stay at 0 instead of receiving the
					// share. In the example, the tab lengths become 82, 80 and 30, starting at 4,
					// 86 and 166.
					if (temp2.DiLengthTemp == 0 && temp2.DiLength > 0) {
						temp2.DiLength = reductionPerTab;
					}
					temp2.DiPosition = tabPosition;
					tabPosition += temp2.DiLength;
				}
			}
		}

		/// <summary>
		/// Chooses what fits inside one tab's fitted length, keeping 4 px for borders. The image is
		/// tried first and the text gets whatever space is left.
		/// </summary>
		protected void CalculateTabTextIconVisibility(AxTabControlObjects tabControlObjects, PaintEventArgs pe, AxTabPage tabPage) {
			AxTabControl tabControl = tabControlObjects.TabControl;
			IAxTabFlapDrawInformation temp = GetDrawInformation(tabPage.TabFlap);
			int remainingWidth = temp.DiLength - 4;
			Image image = tabPage.TabFlap.Image;
			int imageSize = 0;

			//
			// check if minimum width is met.
			//

			if (remainingWidth <= 0) {
				// A tab of 4 px or less starts with nothing shown. The image and text steps below
				// recompute both values, and with such a length the text budget is 0 or less, so
				// SubStringToFit returns an empty string, or null when the flap has no text.
				temp.DiImage = null;
				temp.DiText = "";
			}


			// check ability to show image.
			if (image != null) {
				// Image size is taken along the strip axis, matching how CalculateTabWidth counted
				// it. Example: with a length of 60 and a 16 px image, 56 px remain, so the image
				// is shown.
				imageSize = tabControl.TabPaneIsHorizontal ? image.Width : image.Height;
				if (imageSize > remainingWidth) {
					temp.DiImage = null;
				} else {
					temp.DiImage = image;
					remainingWidth -= imageSize;
				}
			}

			// check ability to show text.
			if (temp.DiImage == null) {
				// Without an image, the text may use the whole inner length; in the example above
				// it would get 56 px instead of 60 - 4 - 16 = 40 px.
				temp.DiText = this.SubStringToFit(pe, tabPage.TabFlap.Text, temp.DiLength - 4, true);
			} else {
				temp.DiText = this.SubStringToFit(pe, tabPage.TabFlap.Text, temp.DiLength - 4 - imageSize, true);
			}
		}

		protected void CalculateTabTextIconVisibility(AxTabControlObjects tabControlObjects, PaintEventArgs pe) {
			AxTabControl tabControl = tabControlObjects.TabControl;

			// The summary tab is fitted whether or not its flap is visible; page tabs are fitted
			// only when visible.
			this.CalculateTabTextIconVisibility(tabControlObjects, pe, tabControlObjects.TabSummary);

			foreach (AxTabPage tabPage in tabControl.TabPages) {
				if (tabPage.TabFlap.Visible) {
					this.CalculateTabTextIconVisibility(tabControlObjects, pe, tabPage);
				}
			}
		}



		/// <summary>
		/// Draws one tab from the values stored on its flap by the layout passes. The edge lines
		/// depend on whether this tab and the one before it are selected: an unselected tab gets
		/// dark separators, and a selected tab gets a filled face with light leading and dark
		/// trailing edges.
		/// </summary>
		public void DrawTab(AxTabControlObjects tabControlObjects, AxTabPage tabPage, PaintEventArgs pe, Boolean selected, Boolean previousTabSelected) {
			AxTabControl tabControl = tabControlObjects.TabControl;
			AxTabControlPanel tabPanel = tabControlObjects.TabPanel;
			IAxTabFlapDrawInformation temp = GetDrawInformation(tabPage.TabFlap);

			// Hidden tabs and tabs that were squeezed to zero length are not drawn at all, not
			// even their separators.
			if (!tabPage.TabFlap.Visible) return;
			if (temp.DiLength <= 0 ) return;

			string text = temp.DiText;
			int width = temp.DiLength;
			int position = temp.DiPosition;
			Image image = temp.DiImage;
			// Text starts 2 px past the image, or 2 px from the tab start when no image is shown.
			int imageSize = image == null ? 0 : tabControl.TabPaneIsHorizontal ? image.Width : image.Height;
			int textPosition = imageSize + 2; 

			//
			// draw seperation lines betwee tabs.
			//

			if (!previousTabSelected) {
				// The leading separator is drawn only when the previous tab is unselected, because
				// a selected previous tab already drew its own trailing edge at this position.
				switch (tabControl.Alignment) {
					case AxTabAlignment.Bottom:
						pe.Graphics.DrawLine(SystemPens.ControlDark, temp.DiPosition, AxRendererTabControlXP.TabPadding + AxRendererTabControlXP.TabPadding + 1, temp.DiPosition, tabPanel.Height - AxRendererTabControlXP.TabPadding - AxRendererTabControlXP.TabPadding);
						break;
					case AxTabAlignment.Left:
						pe.Graphics.DrawLine(SystemPens.ControlDark, AxRendererTabControlXP.TabPadding + 1, temp.DiPosition, tabPanel.Width - AxRendererTabControlXP.TabPadding - AxRendererTabControlXP.TabPadding - AxRendererTabControlXP.TabPadding, temp.DiPosition);
						break;
					case AxTabAlignment.Right:
						pe.Graphics.DrawLine(SystemPens.ControlDark, tabPanel.Width - AxRendererTabControlXP.TabPadding - AxRendererTabControlXP.TabPadding, temp.DiPosition, AxRendererTabControlXP.TabPadding + AxRendererTabControlXP.TabPadding + 1, temp.DiPosition);
						break;
					case AxTabAlignment.Top:
						pe.Graphics.DrawLine(SystemPens.ControlDark, temp.DiPosition, tabPanel.Height - AxRendererTabControlXP.TabPadding - AxRendererTabControlXP.TabPadding - AxRendererTabControlXP.TabPadding, temp.DiPosition, AxRendererTabControlXP.TabPadding + 1);
						break;
				}
			}




			// Selected tabs are filled with the Control colour, so they stand out from the inset
			// background painted under the whole strip.
			if (selected) {
				switch (tabControl.Alignment) {
					case AxTabAlignment.Bottom:
						pe.Graphics.FillRectangle(SystemBrushes.Control, position, AxRendererTabControlXP.TabPadding, width, tabPanel.Height - AxRendererTabControlXP.TabPadding - AxRendererTabControlXP.TabPadding);
						break;
					case AxTabAlignment.Left:
						pe.Graphics.FillRectangle(SystemBrushes.Control, AxRendererTabControlXP.TabPadding, position, tabPanel.Width - AxRendererTabControlXP.TabPadding - AxRendererTabControlXP.TabPadding, width);
						break;
					case AxTabAlignment.Right:
						pe.Graphics.FillRectangle(SystemBrushes.Control, AxRendererTabControlXP.TabPadding, position, tabPanel.Width - AxRendererTabControlXP.TabPadding - AxRendererTabControlXP.TabPadding, width);
						break;
					case AxTabAlignment.Top:
						pe.Graphics.FillRectangle(SystemBrushes.Control, position, AxRendererTabControlXP.TabPadding, width, tabPanel.Height - AxRendererTabControlXP.TabPadding - AxRendererTabControlXP.TabPadding);
						break;
				}


				//
				// draw seperation line between active and non active tab.
				//
				

				if (previousTabSelected) {
					// When two selected tabs touch, a dark separator replaces the light highlight
					// that a selected tab would otherwise draw on its leading edge.
					switch (tabControl.Alignment) {
						case AxTabAlignment.Bottom:
							pe.Graphics.DrawLine(SystemPens.ControlDark, position, AxRendererTabControlXP.TabPadding + AxRendererTabControlXP.TabPadding + 1, position, tabPanel.Height - AxRendererTabControlXP.TabPadding - AxRendererTabControlXP.TabPadding);
							break;
						case AxTabAlignment.Left:
							pe.Graphics.DrawLine(SystemPens.ControlDark, AxRendererTabControlXP.TabPadding + AxRendererTabControlXP.TabPadding, position, tabPanel.Width - AxRendererTabControlXP.TabPadding - AxRendererTabControlXP.TabPadding - 1, position);
							break;
						case AxTabAlignment.Right:
							pe.Graphics.DrawLine(SystemPens.ControlDark, tabPanel.Width - AxRendererTabControlXP.TabPadding - AxRendererTabControlXP.TabPadding - 1, position, AxRendererTabControlXP.TabPadding + AxRendererTabControlXP.TabPadding, position);
							break;
						case AxTabAlignment.Top:
							pe.Graphics.DrawLine(SystemPens.ControlDark, position, AxRendererTabControlXP.TabPadding + 1, position, tabPanel.Height - AxRendererTabControlXP.TabPadding - AxRendererTabControlXP.TabPadding - AxRendererTabControlXP.TabPadding);
							break;
					}
				} else {
					switch (tabControl.Alignment) {
						case AxTabAlignment.Bottom:
							pe.Graphics.DrawLine(SystemPens.ControlLightLight, position, AxRendererTabControlXP.TabPadding, position, tabPanel.Height - AxRendererTabControlXP.TabPadding );
							break;
						case AxTabAlignment.Left:
							pe.Graphics.DrawLine(SystemPens.ControlLightLight, AxRendererTabControlXP.TabPadding, position, tabPanel.Width - AxRendererTabControlXP.TabPadding - 1, position);
							break;
						case AxTabAlignment.Right:
							pe.Graphics.DrawLine(SystemPens.ControlLightLight, tabPanel.Width - AxRendererTabControlXP.TabPadding - 1, position, AxRendererTabControlXP.TabPadding, position);
							break;
						case AxTabAlignment.Top:
							pe.Graphics.DrawLine(SystemPens.ControlLightLight, position, tabPanel.Height - AxRendererTabControlXP.TabPadding - 1, position, AxRendererTabControlXP.TabPadding - 1);
							break;
					}
				}

				// Trailing edges of a selected tab are drawn last so they sit on top of its fill.
				// The far edge on the cross axis is drawn too, except for Right, which draws both
				// edges of the tab's outer side in dark.
				switch (tabControl.Alignment) {
					case AxTabAlignment.Bottom:
						pe.Graphics.DrawLine(SystemPens.ControlDarkDark, position + width, AxRendererTabControlXP.TabPadding, position + width, tabPanel.Height - AxRendererTabControlXP.TabPadding);
						pe.Graphics.DrawLine(SystemPens.ControlDarkDark, position, tabPanel.Height - AxRendererTabControlXP.TabPadding, position + width, tabPanel.Height - AxRendererTabControlXP.TabPadding);
						break;
					case AxTabAlignment.Left:
						pe.Graphics.DrawLine(SystemPens.ControlDarkDark, AxRendererTabControlXP.TabPadding, position + width, tabPanel.Width - AxRendererTabControlXP.TabPadding - 1, position + width);
						pe.Graphics.DrawLine(SystemPens.ControlLightLight, AxRendererTabControlXP.TabPadding, position, AxRendererTabControlXP.TabPadding, position + width);
						break;
					case AxTabAlignment.Right:
						pe.Graphics.DrawLine(SystemPens.ControlDarkDark, tabPanel.Width - AxRendererTabControlXP.TabPadding - 1, position + width, AxRendererTabControlXP.TabPadding, position + width);
						pe.Graphics.DrawLine(SystemPens.ControlDarkDark, tabPanel.Width - AxRendererTabControlXP.TabPadding - 1, position, tabPanel.Width - AxRendererTabControlXP.TabPadding - 1, position + width);
						break;
					case AxTabAlignment.Top:
						pe.Graphics.DrawLine(SystemPens.ControlDarkDark, position + width, tabPanel.Height - AxRendererTabControlXP.TabPadding - 1, position + width, AxRendererTabControlXP.TabPadding - 1);
						pe.Graphics.DrawLine(SystemPens.ControlLightLight, position, AxRendererTabControlXP.TabPadding - 1, position + width, AxRendererTabControlXP.TabPadding - 1);
						break;
				}
			} else {

				//
				// draw seperation line after the non active tab.
				//

				switch (tabControl.Alignment) {
					// For an unselected tab, the separator at its far end is shared with the next
					// tab and drawn here, so the next tab skips it when previousTabSelected is
					// false.
					case AxTabAlignment.Bottom:
						pe.Graphics.DrawLine(SystemPens.ControlDark, position + width, AxRendererTabControlXP.TabPadding + AxRendererTabControlXP.TabPadding + 1, position + width, tabPanel.Height - AxRendererTabControlXP.TabPadding - AxRendererTabControlXP.TabPadding);
						break;
					case AxTabAlignment.Left:
						pe.Graphics.DrawLine(SystemPens.ControlDark, AxRendererTabControlXP.TabPadding + 1, position + width, tabPanel.Width - AxRendererTabControlXP.TabPadding - AxRendererTabControlXP.TabPadding - AxRendererTabControlXP.TabPadding, position + width);
						break;
					case AxTabAlignment.Right:
						pe.Graphics.DrawLine(SystemPens.ControlDark, tabPanel.Width - AxRendererTabControlXP.TabPadding - AxRendererTabControlXP.TabPadding, position + width, AxRendererTabControlXP.TabPadding + AxRendererTabControlXP.TabPadding + 1, position + width);
						break;
					case AxTabAlignment.Top:
						pe.Graphics.DrawLine(SystemPens.ControlDark, position + width, tabPanel.Height - AxRendererTabControlXP.TabPadding - AxRendererTabControlXP.TabPadding - AxRendererTabControlXP.TabPadding, position + width, AxRendererTabControlXP.TabPadding + 1);
						break;
				}
			}
				
			//
			// draw tab text.
			//

			position++;

			if (image != null) {
				if (tabControl.TabPaneIsHorizontal) {
					// Content is offset by 2 px along the strip, since position was just moved by
					// one and one more is added here. On the cross axis it is offset by TabPadding
					// + 1.
					pe.Graphics.DrawImage(image, position + 1, AxRendererTabControlXP.TabPadding + 1);
				} else {
					pe.Graphics.DrawImage(image, AxRendererTabControlXP.TabPadding + 1, position + 1);
				}
			}

			if (text != null) {
				if (tabControl.TabPaneIsHorizontal) {
					// Text is clipped to the tab rectangle minus the image area. It was already
					// shortened by SubStringToFit, so the rectangle only bounds what was measured
					// to fit.
					pe.Graphics.DrawString(text, _tabFont, Brushes.Black, new RectangleF(position + textPosition, AxRendererTabControlXP.TabPadding + AxRendererTabControlXP.TabPadding + 1, width - textPosition, tabPanel.Height - AxRendererTabControlXP.TabPadding - AxRendererTabControlXP.TabPadding));
				} else {
					// Vertical strips draw the text rotated with DirectionVertical. The format
					// object is disposed right after use because it is created on every call.
					StringFormat format = new System.Drawing.StringFormat();
					format.FormatFlags = StringFormatFlags.DirectionVertical;
					pe.Graphics.DrawString(text,  _tabFont, Brushes.Black, new RectangleF(AxRendererTabControlXP.TabPadding + AxRendererTabControlXP.TabPadding, position + textPosition, tabPanel.Width - AxRendererTabControlXP.TabPadding - AxRendererTabControlXP.TabPadding - 1, width - textPosition), format);
					format.Dispose();
				}
			}
		}

		/// <summary>
		/// Returns the length a tab needs along the strip axis: text width, then image size, each
		/// plus TabPadding, plus one more TabPadding. Example: text 50 px and a 16 px image give 50
		/// + 2 + 16 + 2 + 2 = 72.
		/// </summary>
		public int CalculateTabWidth(AxTabControlObjects tabControlObjects, PaintEventArgs pe, Image image, string text, int widthLimit) {
			AxTabControl tabControl = tabControlObjects.TabControl;
			int widthMax = 0;
			int textSize = 0;
			int imageSize = 0;

			// space required for text.

			if (text != null) {
				// The measured width is truncated to an integer, so fractional pixels of the text
				// width are dropped.
				textSize += (int) pe.Graphics.MeasureString(text, this._tabFont).Width;
				widthMax += textSize;
				widthMax += AxRendererTabControlXP.TabPadding;
			}

			// space required for image.

			if (image != null) {
				imageSize = tabControl.TabPaneIsHorizontal ? image.Width : image.Height;
				widthMax += imageSize;
				widthMax += AxRendererTabControlXP.TabPadding;
			}

			// space required around image and text.

			widthMax += AxRendererTabControlXP.TabPadding;
			// With text null and a 16 px image, this first check returns 16 + 2 + 2 = 20 whenever
			// the limit is at least 20.
			if (widthMax <= widthLimit) return widthMax;

			// check if I can show an image.

			widthMax = imageSize + AxRendererTabControlXP.TabPadding + AxRendererTabControlXP.TabPadding + AxRendererTabControlXP.TabPadding;
			// When the full width does not fit but image plus 6 px does, the limit itself is
			// returned, not widthMax.
			if (widthMax <= widthLimit) return widthLimit;
			
			widthMax = imageSize + AxRendererTabControlXP.TabPadding + AxRendererTabControlXP.TabPadding;
			// Next fallback is image plus 4 px. Example: a 16 px image with a limit of 21 fails
			// the 22 check and returns 20.
			if (widthMax <= widthLimit) return widthMax;

			// When even the image does not fit, the minimum returned length is 4 px.
			return AxRendererTabControlXP.TabPadding + AxRendererTabControlXP.TabPadding;
		}

		/// <summary>
		/// Shortens text one character at a time from the end until its measured width fits
		/// widthMax. With ellipses, the text is first tried with "..." appended. Every measurement
		/// uses _tabFont, the same font DrawTab uses.
		/// </summary>
		public String SubStringToFit(PaintEventArgs pe, string text, int widthMax, bool ellipses) {

			// ensure string.

			if (text == null) return null;
			if (widthMax <= 0) return "";
			int textSize = (int) pe.Graphics.MeasureString(text, this._tabFont).Width;
			// The full text is accepted when its width is less than or equal to widthMax. The
			// trimming loops below require a width strictly less than the limit.
			if (textSize <= widthMax) return text;

			// return with ellipses before without?

			if (ellipses) {
				// The space left for the prefix is widthMax minus the width of "...". For example,
				// a 40 px budget and a 10 px "..." leave the prefix under 30 px. If "..." alone is
				// wider than the budget, the result is empty.
				int widthMaxEllipses = widthMax - (int) pe.Graphics.MeasureString("...", this._tabFont).Width;
				if (widthMaxEllipses < 0) return "";
				// The last character is dropped before the first measurement, because the full
				// text is already known not to fit.
				text = text.Substring(0, text.Length - 1);
				if (text.Length == 0) return "";
				// The prefix is shortened down to one character. If nothing fits, that single
				// character plus "..." falls through to the plain loop below, which trims the
				// combined string against the full widthMax.
				while (text.Length > 1) {
					textSize = (int) pe.Graphics.MeasureString(text, this._tabFont).Width;
					if (textSize < widthMaxEllipses) {
						return text + "...";
					}
					text = text.Substring(0, text.Length - 1);
				}
				text = text + "...";
			}
			// Used directly when ellipses is false, and as the final fallback otherwise. Returns
			// an empty string when not even one character fits.
			while (text.Length > 0) {
				textSize = (int) pe.Graphics.MeasureString(text, this._tabFont).Width;
				if (textSize < widthMax) {
					return text;
				}
				text = text.Substring(0, text.Length - 1);
			}

			return "";
		}


		//
		// static access to wrapped object fields.
		//

		protected static IAxTabFlapDrawInformation GetDrawInformation(AxTabFlap tabFlap) {
			// The flap is itself the draw-information object, so per-tab layout fields live on the
			// flap and persist from one paint to the next.
			return tabFlap;
		}


		protected static AxDrawInformation GetDrawInformation(AxTabControlObjects tabPanelObjects) {
			// Reads the object that CreateDrawInformation stored during AttachTabControl.
			return (AxDrawInformation) tabPanelObjects.DrawInformation;
		}

		/// <summary>
		/// Links the draw information and the control objects both ways, so either one can be
		/// reached from the other.
		/// </summary>
		protected AxDrawInformation CreateDrawInformation(AxTabControlObjects tabControlObjects) {
			AxDrawInformation drawInformation = new AxDrawInformation();
			tabControlObjects.DrawInformation = drawInformation;
			drawInformation.TabControlObjects = tabControlObjects;
			return drawInformation;
		}

		//
		// AxDrawInformation Inner Class
		//
		public class AxDrawInformation {
			/// <summary>
			/// Back-reference set by CreateDrawInformation.
			/// </summary>
			public AxTabControlObjects TabControlObjects;
			/// <summary>
			/// Strip position where the first page tab begins, just past the summary tab and its
			/// spacing. CalculateTabBestFit writes it and reads it back when it lays out the tabs
			/// again after shrinking.
			/// </summary>
			public int StartPosition = 0;
			
			public void AxContextEventHandler(Object context, Object obj, EventArgs e) {
			}
		}
	}
}
