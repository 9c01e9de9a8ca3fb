// Stand-in for ZendeskApi_v2 (a help-desk client, not served): only the types and members that the
// program uses. No help-desk server can be reached from this build, so nothing is sent: uploads
// and new tickets fail, and the callers tell the user to save the report and send it by e-mail.
using System.Collections.Generic;
using System.Net;
using ZendeskApi_v2.Models.Shared;
using ZendeskApi_v2.Models.Tickets;

namespace ZendeskApi_v2
{
    public class ZendeskApi
    {
        public ZendeskApi(string url, string user, string password, string apiToken, string locale)
        {
        }

        public Attachments Attachments { get; } = new Attachments();
        public Tickets Tickets { get; } = new Tickets();

        internal static WebException NotSent() => new WebException("No help-desk server is reachable from this build; nothing was sent.");
    }

    public class Attachments
    {
        public Upload UploadAttachment(ZenFile file) => throw ZendeskApi.NotSent();
    }

    public class Tickets
    {
        public IndividualTicketResponse CreateTicket(Ticket ticket) => throw ZendeskApi.NotSent();
    }
}

namespace ZendeskApi_v2.Models.Shared
{
    public class ZenFile
    {
        public string ContentType { get; set; }
        public string FileName { get; set; }
        public byte[] FileData { get; set; }
    }

    public class Upload
    {
        public string Token { get; set; }
    }
}

namespace ZendeskApi_v2.Models.Tickets
{
    public class Ticket
    {
        public Requester Requester { get; set; }
        public string Subject { get; set; }
        public string Priority { get; set; }
        public Comment Comment { get; set; }
    }

    public class Requester
    {
        public string Email { get; set; }
        public string Name { get; set; }
    }

    public class Comment
    {
        public string Body { get; set; }
        public bool Public { get; set; }
        public List<string> Uploads { get; set; }
    }

    public class IndividualTicketResponse
    {
    }
}
