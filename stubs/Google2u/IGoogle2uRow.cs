// Stand-in for Google2u's IGoogle2uRow: the interface that the generated text-table rows implement.
namespace Google2u
{
	public interface IGoogle2uRow
	{
	}
}
