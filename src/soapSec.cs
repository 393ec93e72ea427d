/*
 * Adds a union code group under the machine policy root so that code from the given URL gets the
 * named permission set, then saves the policy. It returns without changes when a top-level union
 * group with the same name already exists.
 */
using System.Security;

namespace galsaLio
{
	public class soapSec
	{
		public soapSec()
		{
		}

		public void SetSecurety(string Name, string Description, string Permission, string Url)
		{
			System.Security.Policy.PolicyLevel MachinePolicy=null;

			for (System.Collections.IEnumerator iter=System.Security.SecurityManager.PolicyHierarchy();iter.MoveNext();)
			{
				System.Security.Policy.PolicyLevel level = (System.Security.Policy.PolicyLevel)iter.Current;
				// The machine level is found by its label, matching either "Machine" or
				// "Computer".
				if ((level.Label=="Machine") || (level.Label=="Computer"))
				{
					MachinePolicy=level;
					break;
				}
			}
			// Only direct children of the root are checked, and only exact UnionCodeGroup
			// instances.
			for (int i=0;i<MachinePolicy.RootCodeGroup.Children.Count;i++)
			{
				object group=MachinePolicy.RootCodeGroup.Children[i];
				if (group.GetType()==typeof(System.Security.Policy.UnionCodeGroup))
				{
					System.Security.Policy.UnionCodeGroup union = (System.Security.Policy.UnionCodeGroup)group;
					if (union.Name==Name)
					{
						return;
					}
				}
			}
			// Permission must name a permission set already defined at machine level.
			System.Security.PermissionSet PS = MachinePolicy.GetNamedPermissionSet(Permission);
			System.Security.Policy.IMembershipCondition IMC = new System.Security.Policy.UrlMembershipCondition(Url);
			System.Security.Policy.PolicyStatement PST = new System.Security.Policy.PolicyStatement(PS);
			System.Security.Policy.CodeGroup CG = new System.Security.Policy.UnionCodeGroup(IMC,PST);
			CG.Description = Description;
			CG.Name = Name;
			MachinePolicy.RootCodeGroup.AddChild(CG);
			// Persists the changed policy levels.
			System.Security.SecurityManager.SavePolicy();
		}
	}
}
