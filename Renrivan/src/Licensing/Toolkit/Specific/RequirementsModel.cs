/*
 * Runs four environment checks for the licensing tool, each reporting a checking message first,
 * then an ok, warning or failure state, and returning whether the requirement is met. The two API
 * checks load a type by its full assembly-qualified name. The other two test farm administrator
 * rights and reach the activation service. A missing SharePoint Server API only warns, so that
 * check never fails.
 */
using System;
using System.Security.Permissions;
using System.Net.NetworkInformation;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Administration.Claims;

using Renrivan.Licensing;

namespace Renrivan.Licensing.Toolkit.Specific
{
    public class RequirementsModel : Renrivan.Licensing.Toolkit.RequirementsModel
    {
        protected override bool CheckRequirement1()
        {
            SetCheckState1(CheckState.Check("Checking whether SharePoint Foundation 2010 API is available..."));

            string typeName = "Microsoft.SharePoint.SPContext, Microsoft.SharePoint, Version=14.0.0.0, Culture=neutral, PublicKeyToken=71e9bce111e9429c";
            Type type = Type.GetType(typeName);
            if (type != null && type.AssemblyQualifiedName != typeName)
            {
                type = null;
            }

            if (type != null)
            {
                SetCheckState1(CheckState.Ok("SharePoint Foundation 2010 API is available."));
            }
            else
            {
                SetCheckState1(CheckState.Fail("SharePoint Foundation 2010 API is not available."));
            }

            return type != null;
        }

        protected override bool CheckRequirement2()
        {
            SetCheckState2(CheckState.Check("Checking whether SharePoint Server 2010 API is available..."));

            string typeName = "Microsoft.Office.Server.ServerContext, Microsoft.Office.Server, Version=14.0.0.0, Culture=neutral, PublicKeyToken=71e9bce111e9429c";
            Type type = Type.GetType(typeName);
            if (type != null && type.AssemblyQualifiedName != typeName)
            {
                type = null;
            }

            if (type != null)
            {
                SetCheckState2(CheckState.Ok("SharePoint Server 2010 API is available."));
            }
            else
            {
                SetCheckState2(CheckState.Warn("SharePoint Server 2010 API is not available."));
            }

            // Always true, so a missing Server API is reported without failing this requirement.
            return true;
        }

        protected override bool CheckRequirement3()
        {
            SetCheckState3(CheckState.Check("Checking whether administrative access is possible..."));

            // The null test comes first, so a machine not joined to a farm fails the check instead
            // of throwing.
            bool value = SPFarm.Local != null && SPFarm.Local.CurrentUserIsAdministrator();

            if (value)
            {
                SetCheckState3(CheckState.Ok("Administrative access is possible."));
            }
            else
            {
                SetCheckState3(CheckState.Fail("Administrative access is not possible."));
            }

            return value;
        }

        protected override bool CheckRequirement4()
        {
            SetCheckState4(CheckState.Check("Checking whether connecting to activation server is possible..."));

            bool value = false;

            using (ActivationClient client = new ActivationClient())
            {
                // Any call that returns, whatever it returns, counts as a reachable server. Every
                // exception is swallowed and leaves value false.
                try
                {
                    client.LoadLicense("PING");
                    value = true;
                }
                catch
                {
                }
            }

            if (value)
            {
                SetCheckState4(CheckState.Ok("Connecting to activation server is possible."));
            }
            else
            {
                SetCheckState4(CheckState.Fail("Connecting to activation server is not possible."));
            }

            return value;
        }
    }
}
