/*
 * Reuses the 2008 Web.config logic and changes only the solution template key.
 */
namespace Toolkit.AppSuite
{
	internal class Studio2010Creator : Studio2008Creator
	{
		public override string SlnKey
		{
			get { return "Sln2010"; }
		}
	}
}
