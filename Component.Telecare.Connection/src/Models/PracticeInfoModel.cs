namespace Component.Telecare.Connection.Models;

/// <summary>
/// The professional and practice the hearing aids are registered with.
/// </summary>
public class PracticeInfoModel
{
    public string FirstName { get; set; }

    public string LastName { get; set; }

    public string Street { get; set; }

    public string ZipCode { get; set; }

    public string City { get; set; }

    public string CountryCode { get; set; }

    public string PracticeName { get; set; }
}
