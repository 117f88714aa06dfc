/*
 * Emails a password-reset code. A random number is drawn into a static field, placed in the
 * message text and sent over SMTP using host, port and login values from clsSetting. Only after
 * the send completes are the code and the current time written to Preferences, so a failed send
 * keeps earlier stored values and returns false.
 */
using System;
using System.Net;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace torsaTro
{

    class clsSMTP
    {
        /// <summary>
        /// Static, so every instance shares one value; forgetPassword overwrites it before each
        /// send, and sendMail reads it back when storing it.
        /// </summary>
        public static int otp;
        public async Task<bool> forgetPassword(string email)
        {
            // Must run before the body is built, because the body embeds the current otp.
            generateOtp();
            string subject = "One Time Password (OTP) to change Password of your  Kundli Chakra 2023 Account";
            string emailOtp = "OTP Requested" + "\n\n" + " Hi " + "\n\n"
                         + "Your One Time Password for reseting your password is " + otp.ToString() + "\n\n" + " Thank you " + "\n" +
                         " Elsato";

            return await sendMail(subject, email, emailOtp);
        }
        private void generateOtp()
        {
            int pwMin = 0;
            int pwMax = 9999;

            otp = 0;

            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                byte[] bytes = new byte[4];
                rng.GetBytes(bytes);
                // Four random bytes become a uint, and its remainder by 9999 gives 0 to 9998; for
                // example, 123456 % 9999 = 3468, plus pwMin 0, gives 3468.
                otp = (int)(BitConverter.ToUInt32(bytes, 0) % (uint)(pwMax - pwMin)) + pwMin;
            }
        }

        private async Task<bool> sendMail(string subject, string email, string text)
        {
            try
            {

                var mail = new MailMessage();
                mail.From = new MailAddress(clsSetting.SmtpUser);  // Sender's mail address
                mail.Subject = subject;                         // Mail subject
                mail.Body = text;                               // Mail body text
                mail.To.Add(email);                             // Receiver's email address will be added here

                SmtpClient smtp = new SmtpClient();             // SmtpClient object for SMTP protocol
                smtp.Host = clsSetting.SmtpHost;                          // smtp.gmail.com unless the setting says otherwise
                smtp.Port = clsSetting.SmtpPort;                // for gmail, port is 587
                smtp.UseDefaultCredentials = false;             // This will end default credentials
                smtp.EnableSsl = true;                          // For gmail, need to enable ssl
                smtp.Credentials = new NetworkCredential(clsSetting.SmtpUser, clsSetting.SmtpPassword);

                // Send is synchronous, so Task.Run moves it onto a thread-pool thread, and any
                // exception it throws reaches the catch below.
                await Task.Run(() => smtp.Send(mail));                          // Sending process to send email

                // Stored as local time, written in the current culture's date format.
                Preferences.Set("OtpTime", DateTime.Now.ToString());
                Preferences.Set("otp", otp.ToString());

                return true;

            }

            catch (Exception)
            {
                // Any failure, from building the address through sending, returns false without
                // writing to Preferences.
                return false;
            }



        }
    }
}
