/*
 * Nested dictionaries that count products per reference string, then group those counts by segment
 * id, category, group and area id. Each class only names one level of the nesting and adds no
 * members.
 */
namespace MELSALIO.PSxBuilder.ProductCatalog.Controller.Base
{
    using System.Collections.Generic;

    public class CountByReference : Dictionary<string, int>
    {
    }

    public class CountByReferenceBySegment : Dictionary<int, CountByReference>
    {
    }

    public class CountByReferenceBySegmentByCategory : Dictionary<string, CountByReferenceBySegment>
    {
    }

    public class CountByReferenceBySegmentByCategoryByGroup : Dictionary<string, CountByReferenceBySegmentByCategory>
    {
    }

    public class CountByReferenceBySegmentByCategoryByGroupByArea : Dictionary<int, CountByReferenceBySegmentByCategoryByGroup>
    {
    }
}
