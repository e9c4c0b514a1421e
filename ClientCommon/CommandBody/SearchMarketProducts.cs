/*
 * Command carries four sort-direction flags, three category ids, paging values, a money type, a
 * grade and a search string; the response returns a page of items plus totalCount.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class SearchMarketProductsCommandBody : Body
	{
		public bool bSortNameAsc;
		public bool bSortPriceAsc;
		public bool bSortTierAsc;
		public bool bSortUnitPriceAsc;
		public int nCategoryId1;
		public int nCategoryId2;
		public int nCategoryId3;
		/// <summary>
		/// nPage and nRowsPerPage are plain ints and default to 0 when unset.
		/// </summary>
		public int nPage;
		public int nPaymentMoneyType;
		public int nRowsPerPage;
		public int nSearchGrade;
		public string sSearch;
	}

	public class SearchMarketProductsResponseBody : Body
	{
		public int page;
		public PDSearchMarketProductItem[] searchMarketProductItems;
		public int totalCount;
	}
}
