namespace TELVEVIO.CCW.MSP.Validation.Base
{
    /// <summary>
    /// An issue found by a package step, with what to do about it.
    /// </summary>
    public class ValidationIssue
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ValidationIssue"/> class.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="desc">The description.</param>
        /// <param name="solution">The solution.</param>
        /// <param name="level">The level.</param>
        public ValidationIssue(string title, string desc, string solution, ValidationIssueLevel level)
        {
            Title = title;
            Description = desc;
            Solution = solution;
            Level = level;
        }

        /// <summary>
        /// Gets the title.
        /// </summary>
        public string Title { get; private set; }

        /// <summary>
        /// Gets the description.
        /// </summary>
        public string Description { get; private set; }

        /// <summary>
        /// Gets the solution.
        /// </summary>
        public string Solution { get; private set; }

        /// <summary>
        /// Gets the level.
        /// </summary>
        public ValidationIssueLevel Level { get; private set; }
    }
}
