/*
 * Tests of soapSec.SetSecurety that read the saved machine policy file back as XML and check the
 * code groups it contains, found by their Name attribute.
 */
using Xunit;

namespace galsaLio
{
	public class soapSecTests
	{
		static System.Security.Policy.PolicyLevel Machine()
		{
			// Walks the policy levels until the machine level is current, so the loop body stays
			// empty and the level is read from the enumerator afterwards.
			System.Collections.IEnumerator iter=System.Security.SecurityManager.PolicyHierarchy();
			while (iter.MoveNext() && ((System.Security.Policy.PolicyLevel)iter.Current).Type!=System.Security.PolicyLevelType.Machine)
			{
			}
			return (System.Security.Policy.PolicyLevel)iter.Current;
		}

		static System.Xml.XmlNodeList Saved(string Name)
		{
			System.Xml.XmlDocument doc=new System.Xml.XmlDocument();
			doc.Load(Machine().StoreLocation);
			// The name is placed into the XPath query as is.
			return doc.SelectNodes("//CodeGroup[@Name='"+Name+"']");
		}

		[Fact]
		public void AddsNamedGroupOnce()
		{
			soapSec sec=new soapSec();
			sec.SetSecurety("Reports","Report server","Nothing","http://reports.local/*");
			sec.SetSecurety("Reports","Other","FullTrust","http://other.local/*");
			// The second call reuses the name, so the test expects the first description, URL and
			// permission set to remain.
			System.Xml.XmlNode group=(System.Xml.XmlNode)Assert.Single(Saved("Reports"));
			Assert.Equal("Report server",group.SelectSingleNode("@Description").Value);
			Assert.Equal("http://reports.local/*",group.SelectSingleNode("IMembershipCondition/@Url").Value);
			Assert.Single(group.SelectNodes("PermissionSet[@Name='Nothing' and not(@Unrestricted)]"));
		}

		[Fact]
		public void OtherGroupTypeDoesNotStopAdd()
		{
			System.Security.Policy.CodeGroup other=new System.Security.Policy.FirstMatchCodeGroup(new System.Security.Policy.AllMembershipCondition(),null);
			other.Name="Mail";
			Machine().RootCodeGroup.AddChild(other);
			new soapSec().SetSecurety("Mail","Mail server","FullTrust","http://mail.local/*");
			// The added group is a FirstMatchCodeGroup rather than the kind SetSecurety writes,
			// and the test expects it not to count as the existing group, leaving two groups named
			// Mail.
			Assert.Equal(2,Saved("Mail").Count);
		}
	}
}
