/*
 * Holds one document's status record as a value type. Every field is a string, so dates, numbers
 * and flags are kept as text.
 */
namespace TalbeNix
{
    public struct DocumentStatus
    {
        public string partnerILN;
        public string document_type;
        public string document_version;
        public string document_standard;
        public string document_test;
        public string document_number;
        public string document_date;
        public string document_status;
        public string document_status_description;
        public string tracking_id;
        public string submission_date;
        public string submission_handle;
        public string control_number;
        public string document_status_date;
    }
}
