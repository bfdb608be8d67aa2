/*
 * Value type that bundles every setting of a download job: login name and password, download and
 * callback URLs, an auto-report flag, the number of days to look back, language, partner logo URL,
 * retry count and a failure flag. All data sits in public fields filled by one constructor. The
 * properties below expose those fields read-only, but the fields themselves can still be written
 * directly.
 */
using System;

namespace GaltaFen.DataContract.Job
{

    /// <summary>
    /// Class for creating new download job only, transformed into struct for WCF transfer
    /// </summary>
    [Serializable]
    public struct struct_Job_Download
    {
        /// <summary>
        /// Because this is a struct, each assignment or parameter pass copies all ten fields, so
        /// changing a copy leaves the original untouched.
        /// </summary>
        public string tplus_user;
        public string tplus_passd;
        public string download_url;
        public bool autoreport;
        public int days_backward;
        public string language_id;
        public string partner_logo_url;
        public int count_retries;
        public string callback_url;
        public bool job_failed;

        /// <summary>
        /// Copies each parameter into its matching field. The only renamed one is tplus_password,
        /// which lands in tplus_passd. The parameterless default struct instead gives null strings,
        /// zero ints and false flags.
        /// </summary>
        public struct_Job_Download(string tplus_user, 
                                   string tplus_password,
                                   string download_url,
                                   bool autoreport,
                                   int days_backward,
                                   string language_id,
                                   string partner_logo_url,
                                   int count_retries,
                                   string callback_url,
                                   bool job_failed)
        {
            this.tplus_user = tplus_user;
            this.tplus_passd = tplus_password;
            this.download_url = download_url;
            this.autoreport = autoreport;
            this.days_backward = days_backward;
            this.language_id = language_id;
            this.partner_logo_url = partner_logo_url;
            this.count_retries = count_retries;
            this.callback_url = callback_url;
            this.job_failed = job_failed;
        }

        public string Tplus_User
        {
            get { return this.tplus_user; }
        }

        /// <summary>
        /// Reads the same tplus_passd field that the constructor filled from tplus_password.
        /// </summary>
        public string TplusPassword
        {
            get { return this.tplus_passd; }
        }

        public string Download_URL
        {
            get { return this.download_url; }
        }

        public bool AutoReport
        {
            get { return this.autoreport; }
        }

        public int Days_Backward
        {
            get { return this.days_backward; }
        }

        public string Language_ID
        {
            get { return this.language_id; }
        }

        public string Partner_Logo_URL
        {
            get { return this.partner_logo_url; }
        }

        public int Count_Retries
        {
            get { return this.count_retries; }
        }

        public string Callback_URL
        {
            get { return this.callback_url; }
        }

        /// <summary>
        /// Getters only, with no setters, so any change must go through the public fields.
        /// </summary>
        public bool Job_failed
        {
            get { return this.job_failed; }
        }


    }
}
