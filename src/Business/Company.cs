namespace RentaLin.Business
{
    /// <summary>
    /// A company that the scanner may order for, as GetCompanys returns it.
    /// </summary>
    public class Company
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public string City { get; set; }
    }
}
