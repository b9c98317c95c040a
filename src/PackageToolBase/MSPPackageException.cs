using System;
using System.Collections.Generic;
using System.Linq;
using TELVEVIO.CCW.MSP.Validation.Base;

namespace TELVEVIO.CCW.MSP.PackageToolBase
{
    /// <summary>
    /// The exception that a package step throws with the issues that stopped it.
    /// </summary>
    public class MSPPackageException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MSPPackageException"/> class.
        /// </summary>
        /// <param name="issues">The issues, each told in the message by its title and description.</param>
        public MSPPackageException(List<ValidationIssue> issues)
            : base(string.Join(Environment.NewLine, issues.Select(issue => issue.Title + ": " + issue.Description)))
        {
        }
    }
}
