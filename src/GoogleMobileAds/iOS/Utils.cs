/*
 * Builds a native ad request handle for the iOS Google Mobile Ads plugin from a managed AdRequest,
 * by creating it through Externs and copying each field onto it.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.iOS
{
	internal class Utils
	{
	
    public Utils(){
    }
		/// <summary>
		/// Lists are copied one call per item, optional birthday, gender and child-directed flags
		/// only when set, with birthday split into year, month and day and gender passed as its
		/// enum's int value; the request agent string is always set before the handle is returned.
		/// </summary>
		public static IntPtr BuildAdRequest(AdRequest request) {
				var requestRef = Externs.GADUCreateRequest();
				foreach (var keyword in request.Keywords) {
						Externs.GADUAddKeyword(requestRef, keyword);
				}

				foreach (var testDevice in request.TestDevices) {
						Externs.GADUAddTestDevice(requestRef, testDevice);
				}

				var birthday = request.Birthday;
				if (birthday.HasValue) {
						var birthdayValue = birthday.Value;
						Externs.GADUSetBirthday(requestRef, birthdayValue.Year, birthdayValue.Month,
																		birthdayValue.Day);
				}

				var gender = request.Gender;
				if (gender.HasValue) {
						Externs.GADUSetGender(requestRef, (int)gender.GetValueOrDefault());
				}

				if (request.TagForChildDirectedTreatment.HasValue)
				{
						Externs.GADUTagForChildDirectedTreatment(
								requestRef, request.TagForChildDirectedTreatment.GetValueOrDefault());
				}

				foreach(KeyValuePair<string, string> entry in request.Extras)
				{
					Externs.GADUSetExtra(requestRef, entry.Key, entry.Value);				
				}

				String version = "unity-3.0.3";
				Externs.GADUSetRequestAgent(requestRef, version);

				return requestRef;
		}


	}
}
