using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
namespace Mconsole.Controls.Crl
{
	public class RadarTickBar : TickBar
	{
		/// <summary>
		/// Draws the ticks as TickBar does on every render pass.
		/// </summary>
		protected override void OnRender(DrawingContext dc)
		{
			base.OnRender(dc);
		}
	}
}
