/*
 * Supplies the iOS Facebook component to the shared loader, adding it when absent.
 */
using FB;
using UnityEngine;
namespace Facebook 
{
	public class IOSFacebookLoader : CompiledFacebookLoader
	{
		protected override IFacebook fb 
		{
			get { return FBComponentFactory.GetComponent<IOSFacebook>(IfNotExist.AddNew); }
		}
	}
}
