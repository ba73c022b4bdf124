using CodeGen.Model;
using CodeGen.Modeler.Services.Typings;
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace CodeGen.Modeler.Services
{
    public class TypingsGenerator : TypingsWriterBase
    {
        /// <summary>
        /// Character class of this platform's invalid file name characters; escaped so ones like
        /// '\' and '*' match literally.
        /// </summary>
        private static readonly Regex _illegalInFileName = new Regex($"[{Regex.Escape(new string(Path.GetInvalidFileNameChars()))}]", RegexOptions.Compiled);

        public static void Generate(IDocument document, string documentPath)
        {
            if (documentPath == null) throw new ArgumentNullException(nameof(documentPath));
            // A bare file name gives an empty directory, so output goes to the current working
            // directory.
            var directory = Path.GetDirectoryName(documentPath);
            var baseFileName = Path.GetFileNameWithoutExtension(documentPath);

            // A missing profile package or element list yields null, handled like an empty list.
            var visibleProfiles = document.Profiles?.PackagedElements?.OfType<IProfile>().WhereIsVisible().ToList();
            // With no visible profiles no file is created, so any earlier output is left as it
            // was.
            if (visibleProfiles == null || visibleProfiles.Count == 0) return; // Nothing to generate

            // Generate a single Typescript definitions file.
            WriteSingleTypingsFile(document, directory, baseFileName, visibleProfiles);
        }

        /// <summary>
        /// Per-profile entry for the index file: extensionless path plus display name.
        /// </summary>
        private class ProfileInfo
        {
            public string RelativePath { get; set; }
            public string ProfileName { get; set; }
        }

        /// <summary>
        /// Writes a single .ts file that contains all the definitions from the source file.
        /// </summary>
        /// <param name="directory">The directory to write the output to.</param>
        /// <param name="baseFileName">The base name of the output file.</param>
        /// <param name="document">The document.</param>
        /// <param name="visibleProfiles">The visible profiles.</param>
        private static void WriteSingleTypingsFile(IDocument document, string directory, string baseFileName, System.Collections.Generic.IList<IProfile> visibleProfiles)
        {
            // Overwrites any existing file; 'dir/Model.xml' produces 'dir/Model.ts'.
            using (var streamWriter = File.CreateText(Path.Combine(directory, baseFileName + ".ts")))
            {
                streamWriter.WriteLine("// Type definitions generated from file '" + baseFileName + "'.");
                // Local time in sortable form, so the output differs on every run even for an
                // unchanged document.
                streamWriter.WriteLine($"// Definitions by {document.Creator} at {DateTime.Now:s}.");
                streamWriter.WriteLine();
                // Written once, ahead of all profile sections, which share it.
                ProfileTypingsWriter.WriteElementsImportStatement(streamWriter);
                foreach (var profile in visibleProfiles)
                {
                    streamWriter.WriteLine();
                    streamWriter.WriteLine("// Type definitions for profile '" + profile.Name + "'");
                    var profileWriter = new ProfileTypingsWriter(profile);
                    profileWriter.WriteTypingsForProfile(streamWriter);
                }
            }            
        }

        /// <summary>
        /// Writes a multiple .d.ts files that can be imported individually or can be imported collectively from the main document.
        /// </summary>
        /// <param name="directory">The directory to write the output to.</param>
        /// <param name="baseFileName">The base name of the output file.</param>
        /// <param name="document">The document.</param>
        /// <param name="visibleProfiles">The visible profiles.</param>
        [Obsolete("Currently we write a single file for all profiles, in order to keep the number of files limited")]
        private static void WriteMultipleTypingsFiles(IDocument document, string directory, string baseFileName, System.Collections.Generic.IList<IProfile> visibleProfiles)
        {
            var profileInfos = new System.Collections.Generic.List<ProfileInfo>();
            foreach (var profile in visibleProfiles)
            {
                var profileWriter = new ProfileTypingsWriter(profile);

                // What should the file name be?
                var profileFileBaseName = _illegalInFileName.Replace(profile.Name, string.Empty);
                var fileName = baseFileName + "." + profileFileBaseName;

                using (var streamWriter = File.CreateText(Path.Combine(directory, fileName + ".d.ts")))
                {
                    profileWriter.WriteTypingsForProfile(streamWriter);
                }
                profileInfos.Add(new ProfileInfo {RelativePath = fileName, ProfileName = profile.Name});
            }

            using (var streamWriter = File.CreateText(Path.Combine(directory, baseFileName + ".d.ts")))
            {
                streamWriter.WriteLine("// Type definitions generated from file '" + baseFileName + "'.");
                streamWriter.WriteLine($"// Definitions by {document.Creator} at {DateTime.Now:s}.");
                streamWriter.WriteLine();
                foreach (var profileInfo in profileInfos)
                {
                    streamWriter.WriteLine("// Type definitions for profile '" + profileInfo.ProfileName + "'");
                    // The path has no extension, so './Model.AB' resolves to the profile's .d.ts
                    // file.
                    streamWriter.WriteLine("export * from './" + profileInfo.RelativePath + "';");
                }
            }
        }
    }
}
