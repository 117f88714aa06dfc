using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Newtonsoft.Json;
using torsaTro.Gen_Classes;
using torsaTro.Models;
using torsaTro_Lordenex.Interfaces;
using torsaTro_Lordenex.Models;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace torsaTro.ViewModels
{
    /// <summary>
    /// The Ask Question page's data: the question being written, its category and question lists
    /// (from the service), the price, and the "Pay & Ask" command, which saves the draft, hands
    /// the question to the payment service and sends it to the question service.
    /// </summary>
    public class askQuestionVM : BaseViewModel
    {
        public clsAskQuestion ask { get; set; }

        List<QuesSubject> _subjects;
        public List<QuesSubject> Subjects { get => _subjects; set { _subjects = value; OnPropertyChanged(); } }

        List<topics> allQuestions;
        List<topics> _questions;
        public List<topics> Questions { get => _questions; set { _questions = value; OnPropertyChanged(); } }

        QuesSubject _selectedQuesCat;
        public QuesSubject selectedQuesCat
        {
            get => _selectedQuesCat;
            set
            {
                _selectedQuesCat = value;
                OnPropertyChanged();
                // The question list shows the questions of the chosen category.
                Questions = value == null ? allQuestions : allQuestions?.Where(x => x.sid == value.sid).ToList();
            }
        }

        topics _selectedQuestion;
        public topics selectedQuestion { get => _selectedQuestion; set { _selectedQuestion = value; OnPropertyChanged(); } }

        double _amount;
        public double Amount { get => _amount; set { _amount = value; OnPropertyChanged(); } }
        double _discount;
        public double Discount { get => _discount; set { _discount = value; OnPropertyChanged(); } }

        public ICommand btnSubmit { get; }

        public askQuestionVM()
        {
            ask = new clsAskQuestion
            {
                token = clsGen.Token,
                uid = clsGen.userid,
                dob = DateTime.Now.Date,
                lstEvents = new List<string>(),
                lstEventsdt = new List<DateTime>()
            };
            btnSubmit = new Command(Submit);
            getCategory();
        }

        /// <summary>
        /// Fills Subjects and the questions from the service; the reply is
        /// {"Subjects":[QuesSubject...],"Questions":[topics...]}. A failed call leaves the lists empty.
        /// </summary>
        public void getCategory()
        {
            Subjects = new List<QuesSubject>();
            allQuestions = new List<topics>();
            try
            {
                string dd = clsApi.webResponsePost(JsonConvert.SerializeObject(new { token = ask.token, uid = ask.uid }), "https://api.astro-portal.example/askQuestion/getCategory");
                if (clsApi.chkErrstatus(dd)[0] == "1")
                {
                    var cat = JsonConvert.DeserializeObject<Category>(dd);
                    Subjects = cat.Subjects ?? new List<QuesSubject>();
                    allQuestions = cat.Questions ?? new List<topics>();
                }
            }
            catch (Exception)
            {
            }
            Questions = allQuestions;
        }

        async void Submit()
        {
            var page = Application.Current.MainPage;
            if (selectedQuesCat == null || selectedQuestion == null)
            {
                await page.DisplayAlert("Kundli Chakra 2023", "Select a Category and a Question", "OK");
                return;
            }
            if (string.IsNullOrEmpty(ask.name) || string.IsNullOrEmpty(ask.msg))
            {
                await page.DisplayAlert("Kundli Chakra 2023", "Enter Your Name and Write Your Query", "OK");
                return;
            }
            ask.catid = selectedQuesCat?.sid;
            ask.qid = selectedQuestion?.ID;
            ask.dt = DateTime.Now;
            // The draft is kept so the page restores it on the next visit.
            Preferences.Set("savedAskQuestion", JsonConvert.SerializeObject(ask));
            DependencyService.Get<IPayment>()?.payemntviaRazorPay(ask, new clsPayment { Amount = ask.PaidAmount });
            // The service keeps the question with the payment status the billing service reports
            // for it; the reply is the kept question (id, orderid, PaymentStatus).
            string dd = clsApi.webResponsePost(JsonConvert.SerializeObject(ask), "https://api.astro-portal.example/askQuestion/saveQuestion");
            var st = clsApi.chkErrstatus(dd);
            if (st[0] != "1")
            {
                await page.DisplayAlert("Kundli Chakra 2023", string.IsNullOrEmpty(st[1]) ? "Something Went Wrong" : st[1], "OK");
                return;
            }
            var saved = JsonConvert.DeserializeObject<clsAskQuestion>(dd);
            ask.id = saved.id;
            ask.orderid = saved.orderid;
            ask.PaymentStatus = saved.PaymentStatus;
            if (ask.PaymentStatus)
            {
                Preferences.Remove("savedAskQuestion");
                await page.DisplayAlert("Kundli Chakra 2023", "Your Question is Submitted. The Answer will be sent to " + ask.email, "OK");
            }
            else
                await page.DisplayAlert("Kundli Chakra 2023", "Payment Not Completed. Your Question is Saved (Order Id: " + ask.orderid + ") and will be answered once the Payment of " + ask.PaidAmount + " is Received.", "OK");
        }

        class Category
        {
            public List<QuesSubject> Subjects { get; set; }
            public List<topics> Questions { get; set; }
        }
    }
}
