/*
 * Uses reflection to check whether a type, or the runtime type of an object, exposes public
 * members with given names, and reports the first failure as a message through an out parameter.
 * The single-name check feeds the simple list check. The ordered overload also compares each
 * name's position with the order in which GetMembers returns the matches.
 */
using System.Linq;

namespace TORRADOR.Library.Test.Helpers
{
    using System;
    using System.Reflection;

    public class MemberHelper
    {
        public static bool HasMember(object o, string MemberName, out string reason)
        {
            reason = "";
            // A Type argument is inspected as itself rather than as System.RuntimeType, and
            // GetMembers returns only public members, so private ones count as missing.
            Type t = ((o is Type) ? (o as Type) : o.GetType());
            var members = (from m in t.GetMembers() where m.Name == MemberName select m);
            if (members.Count() == 0)
            {
                reason = String.Format("Member does not exist {0}.{1}", t.Name, MemberName);
                return false;
            }
            return true;
        }

        public static bool HasMembers(object o, string[] MemberNames, out string reason)
        {
            reason = "";
            // Stops at the first missing name and keeps its reason; an empty name array returns
            // true.
            foreach (var memberName in MemberNames)
            {
                if (!HasMember(o, memberName, out reason))
                {
                    return false;
                }
            }
            return true;
        }

        public static bool HasMembers(object o, string[] MemberNames, Boolean mustInOrder, out string reason)
        {
            reason = "";
            Boolean found = false;
            Type t = ((o is Type) ? (o as Type) : o.GetType());
            // Keeps only the members whose names were requested, in reflection order; overloads
            // appear more than once.
            MemberInfo[] members = (from m in t.GetMembers() where MemberNames.Contains(m.Name)
                                    select m).ToArray();

            for (int i = 0; i < MemberNames.Length; i++)
            {
                found = false;
                for (int j = 0; j < members.Length; j++)
                {
                    if (MemberNames[i].Equals(members[j].Name))
                    {
                        found = true;
                        // For names {B, A} against members [A, B]: B matches at j=1, i=0, which
                        // passes; A matches at j=0 < i=1, which fails. Because j < i implies i ≥
                        // 1, MemberNames[i - 1] is always in range.
                        if (j < i)
                        {
                            reason = string.Format("Expected \'{0}\' after \'{1}\' in {2}", MemberNames[i], MemberNames[i - 1], t.Name);
                            return false;
                        }
                        break;
                    }
                }
                if (!found)
                {
                    reason = string.Format("Member \'{0}\' not found", MemberNames[i]);
                    return false;
                }
            }
            return true;
        }
    }
}
