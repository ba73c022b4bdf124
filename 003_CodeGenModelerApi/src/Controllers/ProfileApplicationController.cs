using CodeGen.Model;
using CodeGen.Model.Command;
using CodeGen.Modeler.Api.Model;
using CodeGen.Modeler.Services;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Linq;

namespace CodeGen.Modeler.Api.Controllers
{
    /// <summary>
    /// Explicit route, because the [controller] token would produce "ProfileApplication" without
    /// the hyphen.
    /// </summary>
    [Route("api/profile-application")]
    public class ProfileApplicationController : ControllerBase
    {
        private readonly DocumentService _documentService;

        public ProfileApplicationController(DocumentService documentService)
        {
            if (documentService == null)
                throw new ArgumentNullException("documentService");

            _documentService = documentService;
        }

        // GET api/profile-application/5
        // Returns a DTO with information about all applicable profiles and application status.
        [HttpGet("{packageId?}")] // Optional parameter, although we should pass a packageId
        public IActionResult Get(string packageId = null)
        {
            var currentDocument = this._documentService.GetCurrentDocument();
            if (currentDocument == null)
                return NotFound(); // no document

            var package = currentDocument.GetModelPackageIfVisible(packageId);
            // Unlike the explorer endpoints, a null package is always a 404, also when no
            // packageId is given.
            if (package == null)
                return NotFound(); // no package or not accessible

            var applicableProfiles = currentDocument.GetProfilesVisibleTo(package);

            // Applicable profiles are sent as full element infos sorted by name. Applied profiles
            // and parent-applied profiles are sent as ids only, so the client matches them by id.
            var result = new ProfileApplicationInfo()
            {
                ApplicableProfiles = applicableProfiles.OrderBy(p => p, NamedElementComparer.Instance).Select(ElementInfo.Create).ToList(),
                AppliedProfiles = package.GetAppliedProfiles().Select(profile => profile.Id).ToList(),
                ParentAppliedProfiles = package.GetProfilesAppliedToParents().Select(profile => profile.Id).ToList(),
            };
            return Ok(result);
        }

        // POST api/profile-application/5
        // Applies the specified profiles to a package. 
        [HttpPost("{packageId?}")] // Optional parameter, although we should pass a packageId
        public IActionResult Post(
            [FromServices]ElementService elementService,
            [FromBody] string[] appliedProfiles,
            string packageId = null)
        {
            var currentDocument = this._documentService.GetCurrentDocument();
            if (currentDocument == null)
                return NotFound(); // no document

            var package = currentDocument.GetModelPackageIfVisible(packageId);
            if (package == null)
                return NotFound(); // no package or not accessible

            // The factory ignores ids of profiles that are not visible to this package. The
            // resulting command is run with the ElementService injected for this request.
            ICommand command = CommandFactory.CreateApplyProfilesCommand(currentDocument, package, appliedProfiles);
            return ExecuteCommand(elementService, command);
        }
    }
}
