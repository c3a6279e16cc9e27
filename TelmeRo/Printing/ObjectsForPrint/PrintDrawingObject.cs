/*
 * Turns a list of WPF drawing elements into printable children stored in listaObiektow, in one of
 * three ways. Fill converts each EtykietaTekstowa into a TextBlockObject placed and sized from the
 * label's insertion point, text and rotation, while height labels and other elements are wrapped
 * as nested PrintDrawingObject instances that hold the element itself. FillWithPosition00 and
 * FillWithPosition only wrap elements and differ in where non-text elements are anchored. Each
 * method replaces listaObiektow, so only the last call's result remains, and listUIElements must
 * be set first because every method iterates it directly.
 */
using TelmeRo.Drawing;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace TelmeRo.Printing.ObjectsForPrint
{
	public class PrintDrawingObject : PrintObject
	{
		public List<UIElement> listUIElements;

		public void Fill()
		{
			this.listaObiektow = new List<PrintObject>();
			
			foreach (var el in listUIElements)
			{
				if (el is EtykietaTekstowa)
				{
					// The block starts at the horizontal middle of this object's area, with its
					// top 15 above the label's insertion point; later steps adjust both.
					TextBlockObject txbObj = new TextBlockObject()
					{
						left = left + width / 2,
						top = (el as EtykietaTekstowa).pktWstawienia.Y - 15,
						width = width,
						height = height,
						tekst = (el as EtykietaTekstowa).Text,
						horizontalAlignment = HorizontalAlignment.Center,
						verticalAlignment = VerticalAlignment.Center,
						margin = new Thickness(1, 1, 1, 1),
						textWrapping = System.Windows.TextWrapping.Wrap
					};
					// The font drops 6 below the block's default and rises one step for every 10
					// units of skala_reczna above 40, so skala_reczna 60 gives the default minus
					// 4.
					txbObj.fontSize = txbObj.fontSize - 6 + (this.skala_reczna - 40) / 10;

					// Panel-fill labels skip centring and rotation and are pinned to this object's
					// top-left corner.
					if((el as EtykietaTekstowa).AdditionalInfo == "WypelnieniePanela")
					{
						txbObj.left = left;
						txbObj.top = top;
						txbObj.FillTextBlock();
						listaObiektow.Add(txbObj);

						continue;
					}

					if ((el as EtykietaTekstowa).fixedPosition)
					{
						txbObj.left = (el as EtykietaTekstowa).pktWstawienia.X;
					}

					txbObj.FillTextBlock();

					txbObj.SetSize(true);

					// Single-line text is centred on the starting point by moving back by half the
					// size that SetSize(true) left on the block. A fixed-position label keeps its
					// own X.
					if (!txbObj.tekst.Contains(Environment.NewLine))
					{
						if (!(el as EtykietaTekstowa).fixedPosition)
						{
							txbObj.left = txbObj.left - txbObj.width / 2;
						}
						txbObj.top = txbObj.top - txbObj.height / 2;
						txbObj.FillTextBlock();
					}
					else
					{
						// Multi-line text drops the measured block and fills this object's whole
						// area instead, with line breaks turned into spaces and the block doing
						// its own wrapping.
						txbObj = new TextBlockObject()
						{
							left = left,
							top = top,
							width = width,
							height = height,
							tekst = (el as EtykietaTekstowa).Text.Replace(Environment.NewLine, " "),
							horizontalAlignment = HorizontalAlignment.Center,
							verticalAlignment = VerticalAlignment.Center,
							margin = new Thickness(2, 1, 2, 1),
							textWrapping = System.Windows.TextWrapping.Wrap,
							textAlignment = TextAlignment.Center
						};
						txbObj.FillTextBlock();
					}

					// A rotated label reuses its RenderTransform only when that is a
					// RotateTransform, since the cast gives null otherwise. The box becomes 10
					// wide by 50 high and starts 5 left of the insertion X. The top expression
					// reduces to the absolute value of the insertion Y.
					if ((el as EtykietaTekstowa).GetAngle() != 0)
					{
						txbObj.rotateTransform = ((el as EtykietaTekstowa).RenderTransform as RotateTransform);
						txbObj.left = (el as EtykietaTekstowa).pktWstawienia.X - 5;
						txbObj.top = top - (top - Math.Abs((el as EtykietaTekstowa).pktWstawienia.Y));
						txbObj.width = 10;
						txbObj.height = 50;
						txbObj.SetSize(true);
						txbObj.FillTextBlock(); 
					}

					listaObiektow.Add(txbObj);
				}
				else if (el is EtykietaWysokosci)
				{
					// Height labels are kept as drawings, anchored at their insertion point.
					var obj = new PrintDrawingObject()
					{
						uiElement = el,
						left = (el as EtykietaWysokosci).pktWstawienia.X,
						top = (el as EtykietaWysokosci).pktWstawienia.Y
					};
					listaObiektow.Add(obj);
				}
				else
				{
					var obj = new PrintDrawingObject() { uiElement = el };
					listaObiektow.Add(obj);
				}
			}
		}

		public void FillWithPosition00()
		{
			this.listaObiektow = new List<PrintObject>();

			foreach (var el in listUIElements)
			{
				PrintDrawingObject obj = null;
				if (el is EtykietaTekstowa)
				{
					obj = new PrintDrawingObject()
					{
						uiElement = el,
						left = (el as EtykietaTekstowa).pktWstawienia.X,
						top = (el as EtykietaTekstowa).pktWstawienia.Y
					};
				}
				else
				{
					// Non-text elements are anchored at the origin, while text labels keep their
					// insertion point.
					obj = new PrintDrawingObject()
					{
						uiElement = el,
						left = 0,
						top = 0
					};
				}
				if (obj != null)
				{ listaObiektow.Add(obj); }
			}
		}


		public void FillWithPosition()
		{
			this.listaObiektow = new List<PrintObject>();

			foreach (var el in listUIElements)
			{
				PrintDrawingObject obj = null;
				if (el is EtykietaTekstowa)
				{
					obj = new PrintDrawingObject()
					{
						uiElement = el,
						left = (el as EtykietaTekstowa).pktWstawienia.X,
						top = (el as EtykietaTekstowa).pktWstawienia.Y
					};
				}
				else
				{
					// Unlike FillWithPosition00, this method gives non-text elements this object's
					// own left and top.
					obj = new PrintDrawingObject()
					{
						uiElement = el,
						left = left,
						top = top
					};
				}
				if (obj != null)
				{ listaObiektow.Add(obj); }
			}
		}
	}
}
