// Stand-in for the data contracts of the app's web services (agent, partner, client, payment,
// vault): the JSON shapes the app sends and reads, mirrored from src/Domain with the same
// PascalCase property names, plus the records the stand-in keeps about what it was asked to do.
namespace LanriZo.Server.Models;

public class RequestResult<T>
{
    public string State { get; set; }
    public T Body { get; set; }
    public string Message { get; set; }
    public string SourceField { get; set; }
}

public class UserRequest
{
    public string UserName { get; set; }
    public string Password { get; set; }
    public string Id { get; set; }
    public string UserCategory { get; set; }
    public string Email { get; set; }
    public string NodeId { get; set; }
}

public class AgentProfile
{
    public string Id { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string Email { get; set; }
    public string UserName { get; set; }
    public string SecurityUserId { get; set; }
    public string Phone { get; set; }
    public string PartnerName { get; set; }
    public string AgentPartnerId { get; set; }
    public string SmdEmail { get; set; }
    public DateTime CreatedDateTime { get; set; }
    public bool Active { get; set; }
    public string PromoCode { get; set; }
    public DateTime RegisteredOn { get; set; }
    public string PartnerPromoCode { get; set; }
    public string PartnerCode { get; set; }
    public string PartnerTypeCode { get; set; }
    public string PartnerId { get; set; }
    public string Password { get; set; }
    public string NodeId { get; set; }
    public string SecurityIdentityId { get; set; }
    public string ZALTANEXCode { get; set; }
    public string Website { get; set; }
    public string ShortenedUrl { get; set; }
    public string CompanyName { get; set; }
    public string CompanyCity { get; set; }
    public string CompanyState { get; set; }
    public string SeniorMarketingDirectorEmail { get; set; }
    public bool Notification { get; set; }
}

public class Partner
{
    public string Id { get; set; }
    public string Name { get; set; }
    public string PromoCode { get; set; }
    public DateTime RegisteredOn { get; set; }
    public string Code { get; set; }
    public string TypeCode { get; set; }
    public int State { get; set; }
    public string Description { get; set; }
}

public class State
{
    public string Name { get; set; }
    public string Abbreviation { get; set; }
}

public class PlanFeature
{
    public string Id { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public bool Important { get; set; }
}

/// <summary>One price row of a plan; rows sharing a Name are one plan with several payment
/// options (IdPlanType ANU one-time, MON monthly, TRI pay later).</summary>
public class Plan
{
    public string Id { get; set; }
    public string Name { get; set; }
    public string Price { get; set; }
    public string Financing { get; set; }
    public bool MostPopular { get; set; }
    public string PriceName { get; set; }
    public string NormalPrice { get; set; }
    public string IdPlanType { get; set; }
    public List<PlanFeature> Features { get; set; }
}

public class PartnerPlan
{
    public string Type { get; set; }
    public string Partner { get; set; }
    public string Version { get; set; }
    public Plan Plan1 { get; set; }
    public Plan Plan2 { get; set; }
    public Plan Plan3 { get; set; }
    public Plan Plan4 { get; set; }
    public Plan Plan5 { get; set; }
    public Plan Plan6 { get; set; }

    /// <summary>
    /// Yields the set slots in order from Plan1 to Plan6 and skips nulls; a table with only Plan1
    /// and Plan3 gives two rows.
    /// </summary>
    public IEnumerable<Plan> Rows() =>
        new[] { Plan1, Plan2, Plan3, Plan4, Plan5, Plan6 }.Where(p => p != null);
}

public class AgentTask { public string Id { get; set; } public string Task { get; set; } public bool Done { get; set; } }
public class AgentNote { public string Id { get; set; } public string Note { get; set; } }

public class Contact
{
    public string Id { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string Email { get; set; }
    public string Phone { get; set; }
    public string RegisteredOn { get; set; }
    public string Status { get; set; }
    public string AgentNodeId { get; set; }
    public string ClientId { get; set; }
    public string PersonId { get; set; }
    public List<AgentTask> Tasks { get; set; }
    public List<AgentNote> Notes { get; set; }
}

public class ClientInfo
{
    public string QuestionId { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string PhoneNumber { get; set; }
    public string Email { get; set; }
    public string ClientId { get; set; }
    public string UserId { get; set; }
    public string NodeId { get; set; }
    public string AgentId { get; set; }
    public string ContactId { get; set; }
    public string PlaceOfRegistration { get; set; }
    public Plan Plan { get; set; }
}

public class ContactInviteData
{
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string PhoneNumber { get; set; }
    public string Email { get; set; }
    public string AgentId { get; set; }
    public string PlaceOfRegistration { get; set; }
}

public class Attorney
{
    public string Id { get; set; }
    public string Email { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string Phone { get; set; }
    public string AgentName { get; set; }
    public string AgentPhone { get; set; }
    public string AgentEmail { get; set; }
    public string PartnerName { get; set; }
}

public class AddressInfo
{
    public string Address1 { get; set; }
    public string Address2 { get; set; }
    public string City { get; set; }
    public string State { get; set; }
    public string ZipCode { get; set; }
    public string Country { get; set; }
}

public class CreditCardInfo
{
    public string CardNumber { get; set; }
    public string CardHolder { get; set; }
    public string ExpirationMonth { get; set; }
    public string ExpirationYear { get; set; }
    public string CVV { get; set; }
    public AddressInfo Address { get; set; }
}

public class ECheckInfo
{
    public string RoutingNumber { get; set; }
    public string AccountHolder { get; set; }
    public string AccountNumber { get; set; }
    public string BankName { get; set; }
    public int Type { get; set; }
    public AddressInfo Address { get; set; }
}

public class PaymentMethod
{
    public CreditCardInfo CreditCard { get; set; }
    public ECheckInfo ECheck { get; set; }
}

public class PaymentRequest
{
    public string UserId { get; set; }
    public int Method { get; set; }
    public Plan Plan { get; set; }
    public PaymentMethod Payment { get; set; }
}

public class VaultUser
{
    public string Id { get; set; }
    public string UserName { get; set; }
    public int UserCategory { get; set; }
    public string Address { get; set; }
}

public class DocumentRequest
{
    public string UserId { get; set; }
    public string Name { get; set; }
}

// Records of what the stand-in was asked to do, for tests to inspect.
public class Invitation { public string AgentId { get; set; } public string Email { get; set; } public DateTime SentOn { get; set; } }
public class Payment { public string TransactionId { get; set; } public PaymentRequest Request { get; set; } public DateTime ProcessedOn { get; set; } }
public class PasswordReset { public string AgentId { get; set; } public string Email { get; set; } public DateTime RequestedOn { get; set; } }
