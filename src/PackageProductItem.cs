public class PackageProductItem
{
}
