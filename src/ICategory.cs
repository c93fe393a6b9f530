using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Budgeting
{
    /// <summary>
    /// A category of a budget; a top-level category's owner is key 1.
    /// </summary>
    public interface ICategory : IComponent
    {
        int CategoryKey { get; set; }
        string CategoryID { get; set; }
        string Description { get; set; }
        IBudget BudgetDefinition { get; set; }
        ICategory OwningCategory { get; set; }

        Result AddCategory();
        Result UpdateCategory();

        /// <summary>Deletes the category with its sub-categories and what hangs on them.</summary>
        Result DeleteCategory();

        /// <summary>Sets <c>path</c> to the CategoryIDs from the top category down to this one,
        /// joined by "/".</summary>
        Result GetCategoryPath(ref string path);
    }
}
