using torsaTro.AstroClasses;
using torsaTro.Customcontrols;
using torsaTro.Gen_Classes.CustomeClass;
using torsaTro.Layout;
using torsaTro.Services;
using Newtonsoft.Json;
using Plugin.ContactService.Shared;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Supremes;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using AS = torsaTro.AstroClasses;
using _Modal = torsaTro.Services.Modals;
using dbs = torsaTro.AstroClasses.dbsnap;
using evnt = torsaTro.AstroClasses.eventData;
using Gen = torsaTro.Gen_Classes.clsGen;
using LB = torsaTro.LanguageBoard;
using Res = torsaTro.Resources.Languages.langResource;

namespace torsaTro.ContentViews
{
    public partial class viewSBC : ContentPage
    {
        public async void loadsbc(bool GetValues = false)
        {
            // Old panels and lines are cleared before redrawing so the birth and transit sets are
            // not drawn twice.
            ClearAllstkpnls();
            lineOnved.Clear();
            try
            {
                // Checkbox states are read here on the UI thread so the background work and the
                // later draw use plain copies instead of touching the controls.
                var BIrthPlVisi = chkBirth.IsChecked;
                var TransotPlVisi = chkTransit.IsChecked;

                if (GetValues)
                {
                    startindicator();
                    await Task.Run(() =>
                                   {
                                       bd = clsAstroCalc.currentBirthdta;
                                       var pp = JsonConvert.DeserializeObject<Dictionary<string, string>>(clsApi.PostApijson("Horo/getSBC", JsonConvert.SerializeObject(bd), "https://astro-service.example/", false));

                                       // Each key must match the service's response spelling
                                       // exactly, including its case and letters; a missing key
                                       // throws and lands in the catch.
                                       ppBirth1 = JsonConvert.DeserializeObject<double[]>(pp["rawBirth"]);
                                       ppBirth2 = JsonConvert.DeserializeObject<double[]>(pp["rawbirth2"]);

                                       ppTransit1 = JsonConvert.DeserializeObject<double[]>(pp["rawTransit"]);
                                       ppTransit2 = JsonConvert.DeserializeObject<double[]>(pp["rawTranist2"]);

                                       lstBirth = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(pp["ppbirth"]);
                                       lstChartBirth = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(pp["lagnabirth"]);

                                       lstTransit = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(pp["ppTransit"]);
                                       lstChartTransit = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(pp["lagnaTransit"]);

                                       // loadPP builds visible chart content, so it is queued onto
                                       // the main thread rather than run on the worker.
                                       Dispatcher.BeginInvokeOnMainThread(() =>
                                                  {
                                                      loadPP(lstBirth, "Birth", BIrthPlVisi, Color.Red);

                                                      loadPP(lstTransit, "Transit", TransotPlVisi, Color.Blue);
                                                  });
                                   });
                }
                else
                {
                    startindicator();
                   // Redraws from the birth and transit lists kept from the last fetch, so it
                   // depends on an earlier call with GetValues set.
                   await Task.Run(() =>
                    {
                        Dispatcher.BeginInvokeOnMainThread(() =>
                        {
                            loadPP(lstBirth, "Birth", BIrthPlVisi, Color.Red);

                            loadPP(lstTransit, "Transit", TransotPlVisi, Color.Blue);
                        });
                    });
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs on success and on any exception, so the busy indicator does not stay on
                // after a failed call.
                stopindicator();
            }
        }
    }



}
