/*
 * Supplies the iOS Facebook implementation, fetching the IOSFacebook component or adding one if
 * none exists.
 */
using Facebook;
using UnityEngine;
namespace Facebook
{
    public class IOSFacebookLoader : FB.CompiledFacebookLoader
    {
        protected override IFacebook fb
        {
            get
            {
                return FBComponentFactory.GetComponent<IOSFacebook>(IfNotExist.AddNew);
            }
        }
    }
}
