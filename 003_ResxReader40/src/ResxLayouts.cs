// SKELETON: replaced by the mapping helper.
namespace ResxReader40
{
    public sealed class ResxLayouts
    {
        public string LayoutValue { get; set; }
    }
}
