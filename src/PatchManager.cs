/*
 * Runs the startup chain of network checks and downloads, one coroutine after another, and hands
 * off to the logo scene when everything is in place. Start sets debug output and calls
 * VersionCheck. CoGetVersion then fetches and decrypts the version file and stores its URLs in
 * RootSingleTone static fields. After that, coPatchDown applies bundle patches, coMovieDown
 * fetches the movie, coAdsDown and coPackageDown read their lists, and CoLoadImage caches the list
 * images before NextStep runs. Each stage starts the next one itself, and review builds go
 * straight from patching to NextStep. On an error the chain shows warningPopup, sets bPatchTry or
 * bConnectTry, waits until that flag is cleared elsewhere, and then restarts the failed stage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using SimpleJSON;

public class PatchManager : MonoBehaviour
{
    void Start()
    {
        // Debug output is turned off when the build type compares at or above the enum's default
        // (zero) value, and on otherwise.
        if (NetworkMgr.GetBuildType() >= default(eBuildType))
        {
            DBG.bDebugEnable = false;
        }
        else
        {
            DBG.bDebugEnable = true;
        }

        VersionCheck();
    }

    private void VersionCheck()
    {
        LogoSceneManager.s_Instance.SettingStateText(Translation.GetStr(384));
        LogoSceneManager.s_Instance.m_UIProgressBar.gameObject.SetActive(false);
        // The check starts through coVersionCheck, which waits one frame before the request is
        // made.
        StartCoroutine(coVersionCheck());
    }

    private void PatchDown()
    {
        LogoSceneManager.s_Instance.SettingStateText(Translation.GetStr(385));
        StartCoroutine(coPatchDown());
    }

    private void MovieDown()
    {
        // The movie is fetched only when bundle patching is enabled and persistantPath/full.mp4 is
        // not already on disk; in every other case the chain goes straight on to the ads stage.
        if (BundleResources.PatchEnabled)
        {
            if (!File.Exists(RootSingleTone.s_Instance.persistantPath + "/full.mp4"))
            {
                LogoSceneManager.s_Instance.SettingStateText(Translation.GetStr(386));
                LogoSceneManager.s_Instance.SettingLoading(0f, string.Empty);
                LogoSceneManager.s_Instance.m_UIProgressBar.gameObject.SetActive(true);
                StartCoroutine(coMovieDown());
            }
            else
            {
                AdsDown();
            }
        }
        else
        {
            AdsDown();
        }
    }
    private void AdsDown()
    {
        LogoSceneManager.s_Instance.m_UIProgressBar.gameObject.SetActive(false);
        StartCoroutine(coAdsDown());
    }
    private void PackageDown()
    {
        LogoSceneManager.s_Instance.m_UIProgressBar.gameObject.SetActive(false);
        StartCoroutine(coPackageDown());
    }

    private string versionLocation
    {
        get
        {
            string os = string.Empty;
            string store = string.Empty;
            // The first slot gets the market type name and the second the build type name, so each
            // market and build pair reads its own version file.
            string loc = "http://version.game.example:27777/version/WeAreHeros_{0}_{1}.ver";

            eMarketType marketType = NetworkMgr.GetMarketType();
            eBuildType buildType = NetworkMgr.GetBuildType();

            os = marketType.ToString();
            store = buildType.ToString();

            return string.Format(loc, os, store);
        }
    }
    private string defaultMarketLink
    {
        get
        {
            eMarketType marketType = NetworkMgr.GetMarketType();
            // Gives the store address for each market type; it is used only when the version file
            // has no usable marketLink. Editor and any unlisted market fall back to the default.
            switch (marketType)
            {
                case eMarketType.CultureLand:
                case eMarketType.OneStore:
                    return "onestore://common/product/bg_update/YOUR_ONESTORE_PRODUCT_ID";	/* 원스토어 업데이트로 이동 */
                case eMarketType.KakaoPlayStore:
                    return "market://details?id=com.example.kakao.game";
                case eMarketType.PlayStore:
                    return "market://details?id=com.example.mobile.game";
                case eMarketType.AppStore:
                    return "https://itunes.apple.com/app/idYOUR_APP_ID";
                case eMarketType.Editor:
                default:
                    return "http://market.android.com/details?id=com.example.mobile.game";
            }
        }
    }

    /// <summary>
    /// Shows the warning popup for state and holds until bPatchTry has been cleared. If bRetry is
    /// set, it then starts a fresh version check. If the singleton is gone by then, the retry still
    /// starts.
    /// </summary>
    IEnumerator CoShowError(ConnectWarningState_E state, bool bRetry)
    {
        EpicTales.s_Instance.warningPopup.gameObject.SetActive(true);
        EpicTales.s_Instance.warningPopup.Setting(state, string.Empty);
        RootSingleTone.s_Instance.bPatchTry = true;
        while (RootSingleTone.s_Instance != null && RootSingleTone.s_Instance.bPatchTry)
            yield return null;

        if (bRetry)
            StartCoroutine(CoGetVersion());
    }

    /// <summary>
    /// Packs "major.minor.patch" into one comparable int, for example "1.2.3" → 10000 + 200 + 3 =
    /// 10203. When a part is missing or not a number, the exception is caught and the sum built so
    /// far is returned, so "1.2" gives 10200.
    /// </summary>
    int GetBuildInt(string buildVer)
    {
        string[] temp = buildVer.Split('.');
        int buildInt = 0;

        try
        {
            buildInt += System.Convert.ToInt32(temp[0]) * 10000;
            buildInt += System.Convert.ToInt32(temp[1]) * 100;
            buildInt += System.Convert.ToInt32(temp[2]) * 1;
        }
        catch
        {
            DBG.Log("Version Parsing Error. buildVer : " + buildVer + " buildInt : " + buildInt);
        }
        return buildInt;
    }

    IEnumerator CoGetVersion()
    {
        SimpleJson.JsonObject versionJsonObj = null;

        // The random query value makes every request a distinct URL, so an earlier copy of the
        // version file is not served from a cache.
        using (WWW www = new WWW(versionLocation + "?t=" + Random.value))
        {
            yield return www;

            // A network failure shows ConnectFail and ends the check. Nothing here schedules a
            // retry.
            if (www.error != null)
            {
                DBG.LogWarning("Version Faild : " + www.error.ToString());

                EpicTales.s_Instance.warningPopup.gameObject.SetActive(true);
                EpicTales.s_Instance.warningPopup.Setting(ConnectWarningState_E.ConnectFail, string.Empty);

                yield break;
            }

            bool bError = false;

            try
            {
                string encrypted = www.text;
                DBG.Log("str : " + encrypted);

                // The response body is decrypted with a fixed key and then parsed. Any exception
                // during either step only sets bError.
                versionJsonObj = SimpleJson.SimpleJson.DeserializeObject(AES.Decrypt(www.text, "YOUR_AES_KEY")) as SimpleJson.JsonObject;
            }
            catch
            {
                DBG.LogWarning("Decryption Faild");
                bError = true;
            }

            if (bError)
            {
                // A file that cannot be read counts as a version-file error and is checked again
                // once the popup is dismissed.
                yield return StartCoroutine(CoShowError(ConnectWarningState_E.VersionFileError, true));
                yield break;
            }
        }
        
        // The review flag is reset on every check, so a value from an earlier pass cannot carry
        // over.
        NetworkMgr.isReviewVer = false;
        int iSvrVer = 0;
        int iCliVer = GetBuildInt(NetworkMgr.buildVer);

        // When "build" is absent, iSvrVer stays 0 and is therefore lower than any parseable client
        // version.
        if (versionJsonObj.ContainsKey("build"))
        {
            iSvrVer = GetBuildInt(versionJsonObj["build"].ToString());
        }

        // 빌드가 같거나 다를경우 판단
        if (!versionJsonObj.ContainsKey("build") || versionJsonObj["build"].ToString() != NetworkMgr.buildVer)
        {
            // 리뷰버전이 있는 경우 연결시킴
            if (versionJsonObj.ContainsKey("build_rv") && versionJsonObj["build_rv"].ToString() == NetworkMgr.buildVer)
            {
                // A client that matches build_rv is treated as the review build, so the later
                // steps read the _rv keys.
                NetworkMgr.isReviewVer = true;
            }
            else
            {
                // 서버파일이 더 낮은 경우, 준비중 메세지 보여줌
                if (iSvrVer < iCliVer)
                {
                    // The server build is older than the client, for example 10202 against 10203.
                    // The "not ready" popup shows with no retry and the chain stops here.
                    yield return StartCoroutine(CoShowError(ConnectWarningState_E.VersionIsNotReady, false));
                    yield break;
                }

                DBG.LogWarning("client version mismatch ");
                // The server build is newer, so the "version is low" popup is shown. The store
                // page opens only after the player dismisses it.
                yield return StartCoroutine(CoShowError(ConnectWarningState_E.VersionIsLow, false));

                string link = string.Empty;
                // marketLink가 존재하지 않으면 기본 마켓링크 이동
                if (versionJsonObj.ContainsKey("marketLink"))
                {
                    link = versionJsonObj["marketLink"].ToString();
                }

                // An empty or missing marketLink falls back to the per-market default link.
                if (string.IsNullOrEmpty(link))
                {
                    link = defaultMarketLink;
                }

                Application.OpenURL(link);
                // After the store is opened, the version check runs again, so the client is
                // verified once more when the player comes back.
                StartCoroutine(CoGetVersion());
                yield break;
            }
        }

        string serverListURL = string.Empty;

        if (NetworkMgr.isReviewVer)
        {
            if (!versionJsonObj.ContainsKey("patch_rv"))
            {
                DBG.LogWarning("patch version faild");
                yield return StartCoroutine(CoShowError(ConnectWarningState_E.VersionFileError, true));
                yield break;
            }

            // PatchPath is read by coPatchDown when it starts the bundle patch.
            RootSingleTone.PatchPath = versionJsonObj["patch_rv"].ToString();

            if (versionJsonObj.ContainsKey("serverList_rv"))
                serverListURL = versionJsonObj["serverList_rv"].ToString();
        }
        else
        {
            if (!versionJsonObj.ContainsKey("patch"))
            {
                DBG.LogWarning("patch version faild");
                yield return StartCoroutine(CoShowError(ConnectWarningState_E.VersionFileError, true));
                yield break;
            }

            RootSingleTone.PatchPath = versionJsonObj["patch"].ToString();

            if (versionJsonObj.ContainsKey("serverList"))
            {
                serverListURL = versionJsonObj["serverList"].ToString();
            }
        }

        // The maintenance URL is the server-list URL with its last path segment replaced, for
        // example "a/b/servers" → "a/b/maintenanceInfo".
        if (!string.IsNullOrEmpty(serverListURL))
        {
            int lastIndex = serverListURL.LastIndexOf("/");
            string maintenanceURL = serverListURL.Substring(0, lastIndex) + "/maintenanceInfo";

            RootSingleTone.ReceiveServerList = serverListURL;
            RootSingleTone.ReceiveMaintenance = maintenanceURL;
        }

        if (versionJsonObj.ContainsKey("ads"))
        {
            RootSingleTone.ReceiveADSList = versionJsonObj["ads"].ToString();
        }

        // This built-in address is used unless the version file has an "event" key.
        RootSingleTone.URLWebViewLink = "http://203.0.113.10:27777/event/eventLink.txt";
        if (versionJsonObj.ContainsKey("event"))
        {
            RootSingleTone.URLWebViewLink = versionJsonObj["event"].ToString();
        }

        // This built-in base is kept unless the version file has "pkg". Package file names are
        // appended straight onto it, so it has to end with a separator.
        RootSingleTone.URLJsonPackageList = "http://203.0.113.10:27777/package/";
        if (versionJsonObj.ContainsKey("pkg"))
        {
            RootSingleTone.URLJsonPackageList = versionJsonObj["pkg"].ToString();
        }
        if (versionJsonObj.ContainsKey("movie"))
        {
            RootSingleTone.MoviePath = versionJsonObj["movie"].ToString();
        }
        if (versionJsonObj.ContainsKey("payment"))
        {
            RootSingleTone.PaymentValidateURL = versionJsonObj["payment"].ToString();
        }

		if (versionJsonObj.ContainsKey("boardUrl"))
		{
			RootSingleTone.BoardURL = versionJsonObj["boardUrl"].ToString();
		}
		else
		{
			RootSingleTone.BoardURL = "http://203.0.113.10:38080";
		}

        // Records when the version check finished. coPatchDown updates this time again if files
        // were actually downloaded.
        RootSingleTone.s_Instance.fVersionCheckTime = TimeManager.realtimeSinceStartup;

		PatchDown(); //패치 다운로드
	}

    IEnumerator coVersionCheck()
    {
        yield return null;

        StartCoroutine(CoGetVersion());
    }

    IEnumerator coMovieDown()
    {
		WWW www = new WWW(RootSingleTone.MoviePath);
		// This is a stall deadline rather than a total limit: it moves 15 seconds ahead every time
		// progress advances.
		float endTime = TimeManager.realtimeSinceStartup + 15f;

		float oldProgress = www.progress;

        while(www.isDone == false)
        {
            if (!string.IsNullOrEmpty(www.error))
                break;

			if (www.progress > oldProgress)
            {
				oldProgress = www.progress;
				endTime = TimeManager.realtimeSinceStartup + 15f;
			}

            // After 15 seconds with no progress, the timeout warning is shown through SendMessage
            // while the download keeps going. The deadline is then pushed ahead, so the warning
            // repeats at most once every 15 seconds.
            if (TimeManager.realtimeSinceStartup > endTime)
            {
                this.SendMessage("OnTimeoutDownloadMovie", www);
				endTime = TimeManager.realtimeSinceStartup + 15f;
			}

            LogoSceneManager.s_Instance.SettingLoading(www.progress, string.Empty);
            yield return null;
        }

        // The whole movie is held in memory and written in a single call once it completes. After
        // one frame at full progress, the chain moves on to the ads stage.
        if (string.IsNullOrEmpty(www.error))
        {
            EpicTales.s_Instance.warningPopup.gameObject.SetActive(false);
            File.WriteAllBytes(RootSingleTone.s_Instance.persistantPath + "/full.mp4", www.bytes);
            LogoSceneManager.s_Instance.SettingLoading(1f, string.Empty);
            yield return null;

            AdsDown();
        }
        else
		{
			// On failure, the popup stays up until bConnectTry is cleared. The download then
			// restarts from the beginning.
			DBG.Log("Movie Download Fail.");
			EpicTales.s_Instance.warningPopup.gameObject.SetActive(true);
			EpicTales.s_Instance.warningPopup.Setting(ConnectWarningState_E.MovieError, string.Empty);
			RootSingleTone.s_Instance.bConnectTry = true; // 재접속 버튼을 하면 값이 리셋

			while (RootSingleTone.s_Instance != null && RootSingleTone.s_Instance.bConnectTry)
			{
				yield return null;
			}
			if (RootSingleTone.s_Instance != null)
			{
				StartCoroutine(coMovieDown()); // 재접속을 하기위해 다운로드 펑션에 다시
			}
		}
    }

    IEnumerator coAdsDown()
    {
        // 언어별로 json파일 변경
        string jsonName = "ads_kr.json";
        // Only Korean selects the Korean list. Every other language falls through to the English
        // one.
        switch(Translation.s_Instance.m_LocalizationType)
        {
            case eLocalizationType.KOREAN_0:
                jsonName = "ads_kr.json";
                break;
            default:
            case eLocalizationType.ENGLISH_1:
                jsonName = "ads_en.json";
                break;
        }

        // 애플 리뷰 버전 때문에
        if (NetworkMgr.isReviewVer)
        {
            // The review build always uses its own list, whatever the language.
            jsonName = "ads_review.json";
        }

        DBG.Log("ADS URL : " + RootSingleTone.ReceiveADSList + jsonName);
        // ReceiveADSList is used as a prefix and the file name is appended to it directly.
        WWW www = new WWW(RootSingleTone.ReceiveADSList + jsonName);
        yield return www;

        if(string.IsNullOrEmpty(www.error))
        {
            JSONNode requestResult = JSON.Parse(www.text);
            // A body that does not parse shows ConnectFail and stops the chain. No retry is set up
            // here.
            if (requestResult == null)
            {
                DBG.LogError("ADSLIST_NO_RESPONSE");
                EpicTales.s_Instance.mg_NetWorkCircleLoading.SetActive(false);
                EpicTales.s_Instance.warningPopup.gameObject.SetActive(true);
                EpicTales.s_Instance.warningPopup.Setting(ConnectWarningState_E.ConnectFail, string.Empty);
                yield break;
            }
            DirectoryInfo dir = new DirectoryInfo(RootSingleTone.s_Instance.persistantPath + "/ads");
            if (dir.Exists == false)
            {
                dir.Create();
            }

            // Collects cached image names that are candidates for deletion. Names still listed in
            // the JSON are taken off, and the rest are deleted after the loop.
            List<string> imgNameList = new List<string>(); // persistantPath/ads/ 에 있는 img명이 배포된 ads json에 없으면 리스트에 추가해서 삭제처리

            if (PlayerPrefs.HasKey("AdsImg"))
            {
                /// 버전체크를 해서 클라이언트 버전이 바뀌면 모든 이미지를 삭제(495 시리얼 정지된 게시물 처리가 안되는 현상으로 처리)
                string buildVer = PlayerPrefs.GetString("AdsImg");
                // Cached images are considered for deletion only when the build stored under
                // AdsImg differs from the running build. That key is written only the first time,
                // when it is missing.
                if (buildVer != NetworkMgr.buildVer) // 버전이 바뀌면
                {
                    /// persistentPath + "/ads/" 에 있는 jpg 파일명을 imgNameList리스트에 넣고 배포된 json과 비교 다르면 삭제
                    string[] filePath = Directory.GetFiles(RootSingleTone.s_Instance.persistantPath + "/ads/", "*.jpg");
                    for (int i = 0; i < filePath.Length; i++)
                    {
                        string[] strArr = filePath[i].Split('/');
                        string name = strArr[strArr.Length - 1];
                        imgNameList.Add(name);
                    }
                }
            }
            else
            {
                PlayerPrefs.SetString("AdsImg", NetworkMgr.buildVer);
            }
            
            // Every JSON entry becomes one ProtoADSList. Its image name is the text after the last
            // '/' in its url.
            for (int i = 0; i < requestResult.Count; i++)
            {
                var jsonObj = requestResult[i];
                if (jsonObj == null)
                    continue;

                ProtoADSList protoADS = new ProtoADSList();

                protoADS.ADSNo = int.Parse(jsonObj["no"]);
                protoADS.ADSUrl = jsonObj["url"];
                string[] strArr = protoADS.ADSUrl.Split('/');
                protoADS.ImgName = strArr[strArr.Length - 1];
                // The name must be a single file entry, because it is joined directly onto the ads
                // folder for writing and deleting.
                if (!IsPlainFileName(protoADS.ImgName))
                {
                    DBG.LogWarning("Invalid ADS image name : " + protoADS.ImgName);
                    continue;
                }
                // Any image still named in the JSON is kept on disk. This happens before the param
                // check, so an entry without param keeps its cached file but is never added to
                // adsList.
                if (imgNameList.Count > 0 && imgNameList.Contains(protoADS.ImgName))
                {
                    // 해당 이미지가 배포되어 있으면 폴더에있는 이미지 삭제 리스트에서 삭제
                    imgNameList.Remove(protoADS.ImgName);
                }

                var param = jsonObj["param"];
                if (param == null)
                    continue;

                protoADS.paramList.link = int.Parse(param["link"]);
                protoADS.paramList.type = int.Parse(param["type"]);

                // adsList is read by CoLoadImage, which downloads every image that is not already
                // in the ads folder.
                RootSingleTone.s_Instance.adsList.Add(protoADS);
            }

            // 배포되지 않은 이미지는 삭제
            if (imgNameList.Count > 0)
            {
                for (int i = 0; i < imgNameList.Count; i++)
                {
                    // Deletes the cached images that the current list no longer names.
                    File.Delete(RootSingleTone.s_Instance.persistantPath + "/ads/" + imgNameList[i]);
                }
            }


            StartCoroutine(CoLoadImage());
        }
        else
        {
            /// ADS www 오류나면 넘어가지 않고 무한대기 상태로 만들어줌

            DBG.LogError("ADS WWW Error : " + www.error + " URL : " + RootSingleTone.ReceiveADSList + jsonName);
            DBG.Log("Ads Download Fail.");
            EpicTales.s_Instance.warningPopup.gameObject.SetActive(true);
            EpicTales.s_Instance.warningPopup.Setting(ConnectWarningState_E.MovieError, string.Empty);
            RootSingleTone.s_Instance.bConnectTry = true; // 재접속 버튼을 하면 값이 리셋

            while (RootSingleTone.s_Instance != null && RootSingleTone.s_Instance.bConnectTry)
            {
                yield return null;
            }
            if (RootSingleTone.s_Instance != null)
            {
                StartCoroutine(coAdsDown()); // 재접속을 하기위해 다운로드 펑션에 다시
            }
        }
    }

    IEnumerator coPackageDown()
    {
        string jsonName = "package_kr.json";
        // Follows the same language and review selection as coAdsDown, using the package list
        // files.
        switch (Translation.s_Instance.m_LocalizationType)
        {
            case eLocalizationType.KOREAN_0:
                jsonName = "package_kr.json";
                break;
            default:
            case eLocalizationType.ENGLISH_1:
                jsonName = "package_en.json";
                break;
        }

        // 애플 리뷰 버전 때문에
        if(NetworkMgr.isReviewVer)
        {
            jsonName = "package_review.json";
        }

        WWW www = new WWW(RootSingleTone.URLJsonPackageList + jsonName);
        yield return www;

        if(string.IsNullOrEmpty(www.error))
        {
            JSONNode requestResult = JSON.Parse(www.text);
            // A body that does not parse shows ConnectFail and ends the chain without a retry.
            if (requestResult == null)
            {
                DBG.LogError("PACKAGELIST_NO_RESPONSE");
                EpicTales.s_Instance.mg_NetWorkCircleLoading.SetActive(false);
                EpicTales.s_Instance.warningPopup.gameObject.SetActive(true);
                EpicTales.s_Instance.warningPopup.Setting(ConnectWarningState_E.ConnectFail, string.Empty);
                yield break;
            }
            
            DirectoryInfo dir = new DirectoryInfo(RootSingleTone.s_Instance.persistantPath + "/package");
            if (dir.Exists == false)
            {
                dir.Create();
            }

            List<string> imgNameList = new List<string>(); // persistantPath/package/ 에 있는 img명이 배포된 package json에 없으면 리스트에 추가해서 삭제처리

            if (PlayerPrefs.HasKey("PackageImg"))
            {
                /// 버전체크를 해서 클라이언트 버전이 바뀌면 모든 이미지를 삭제(495 시리얼 정지된 게시물 처리가 안되는 현상으로 처리)
                string buildVer = PlayerPrefs.GetString("PackageImg");
                // The stale-image rule is the same as in coAdsDown, but it uses the PackageImg key
                // and the package folder.
                if (buildVer != NetworkMgr.buildVer) // 버전이 바뀌면
                {
                    /// persistentPath + "/package/" 에 있는 jpg 파일명을 imgNameList리스트에 넣고 배포된 json과 비교 다르면 삭제
                    string[] filePath = Directory.GetFiles(RootSingleTone.s_Instance.persistantPath + "/package/", "*.jpg");
                    for (int i = 0; i < filePath.Length; i++)
                    {
                        string[] strArr = filePath[i].Split('/');
                        string name = strArr[strArr.Length - 1];
                        imgNameList.Add(name);
                    }

                }
            }
            else
            {
                PlayerPrefs.SetString("PackageImg", NetworkMgr.buildVer);
            }
            
            for (int i = 0; i < requestResult.Count; i++)
            {
                var jsonObj = requestResult[i];
                if (jsonObj == null)
                    continue;

                ProtoPackageList protoPackage = new ProtoPackageList();

                // The numeric fields are read with int.Parse. desc, endtime and url are copied
                // from the entry as strings.
                protoPackage.No = int.Parse(jsonObj["no"]);

                protoPackage.CntIdx = int.Parse(jsonObj["cntIDx"]);
                protoPackage.Url = jsonObj["url"];
                protoPackage.BuyCount = int.Parse(jsonObj["buycount"]);
                protoPackage.Trophy = int.Parse(jsonObj["trophy"]);
                protoPackage.Desc = jsonObj["desc"];
                protoPackage.EndTime = jsonObj["endtime"];

                string[] strArr = protoPackage.Url.Split('/');
                protoPackage.ImgName = strArr[strArr.Length - 1];
                // Entries whose image name is not a single file entry are skipped entirely and
                // never added to packageList.
                if (!IsPlainFileName(protoPackage.ImgName))
                {
                    DBG.LogWarning("Invalid package image name : " + protoPackage.ImgName);
                    continue;
                }

                if (imgNameList.Count > 0 && imgNameList.Contains(protoPackage.ImgName))
                {
                    // 해당 이미지가 배포되어 있으면 폴더에있는 이미지 삭제 리스트에서 삭제
                    imgNameList.Remove(protoPackage.ImgName);
                }

                RootSingleTone.s_Instance.packageList.Add(protoPackage);
            }

            // 배포되지 않은 이미지는 삭제
            if (imgNameList.Count > 0)
            {
                for (int i = 0; i < imgNameList.Count; i++)
                {
                    File.Delete(RootSingleTone.s_Instance.persistantPath + "/package/" + imgNameList[i]);
                }
            }
            
            // Passing false makes CoLoadImage work through packageList, and NextStep runs after
            // the last image.
            StartCoroutine(CoLoadImage(false));
        }
        else
        {
            /// package www 오류나면 넘어가지 않고 무한대기 상태로 만들어줌
            DBG.LogError("PACKAGE WWW Error : " + www.error + " URL : " + RootSingleTone.URLJsonPackageList + jsonName );
            DBG.Log("Package Download Fail.");
            EpicTales.s_Instance.warningPopup.gameObject.SetActive(true);
            EpicTales.s_Instance.warningPopup.Setting(ConnectWarningState_E.MovieError, string.Empty);
            RootSingleTone.s_Instance.bConnectTry = true; // 재접속 버튼을 하면 값이 리셋

            while (RootSingleTone.s_Instance != null && RootSingleTone.s_Instance.bConnectTry)
            {
                yield return null;
            }
            if (RootSingleTone.s_Instance != null)
            {
                StartCoroutine(coPackageDown()); // 재접속을 하기위해 다운로드 펑션에 다시
            }
        }
    }
    
    /// <summary>
    /// Downloads every listed image that has no file yet, either ads or packages depending on bAds.
    /// A file already on disk is reused without any check.
    /// </summary>
    IEnumerator CoLoadImage(bool bAds = true)
    {
        if (bAds)
        {
            for (int i = 0; i < RootSingleTone.s_Instance.adsList.Count; i++)
            {
                ProtoADSList protoADS = RootSingleTone.s_Instance.adsList[i];
                if (File.Exists(RootSingleTone.s_Instance.persistantPath + "/ads/" + protoADS.ImgName) == false)
                {
                    LogoSceneManager.s_Instance.SettingStateText(Translation.GetStr(386));
                    LogoSceneManager.s_Instance.SettingLoading(0f, string.Empty);
                    LogoSceneManager.s_Instance.m_UIProgressBar.gameObject.SetActive(true);

                    WWW imgwww = new WWW(protoADS.ADSUrl);
                    while (imgwww.isDone == false)
                    {
                        LogoSceneManager.s_Instance.SettingLoading(imgwww.progress, string.Empty);
                        yield return null;
                    }

                    if (string.IsNullOrEmpty(imgwww.error))
                    {
                        LogoSceneManager.s_Instance.SettingLoading(1f, string.Empty);
                        File.WriteAllBytes(RootSingleTone.s_Instance.persistantPath + "/ads/" + protoADS.ImgName, imgwww.bytes);
                        yield return null;
                    }
                    else
                    {
                        /// ADS 이미지 다운로드 오류나면 넘어가지 않고 무한대기 상태로 만들어줌
                        DBG.Log("Ads Image Download Fail.");
                        EpicTales.s_Instance.warningPopup.gameObject.SetActive(true);
                        EpicTales.s_Instance.warningPopup.Setting(ConnectWarningState_E.MovieError, string.Empty);
                        // On a failed image, it waits for bConnectTry to clear and then restarts
                        // the whole pass. Images saved earlier now exist, so they are skipped.
                        RootSingleTone.s_Instance.bConnectTry = true; // 재접속 버튼을 하면 값이 리셋

                        while (RootSingleTone.s_Instance != null && RootSingleTone.s_Instance.bConnectTry)
                        {
                            yield return null;
                        }
                        if (RootSingleTone.s_Instance != null)
                        {
                            StartCoroutine(CoLoadImage(true)); // 재접속을 하기위해 다운로드 펑션에 다시
                        }

                        yield break;
                    }
                }
            }
            // Once every ads image is present, the chain moves on to the package list.
            PackageDown();
        }
        else
        {
            for (int i = 0; i < RootSingleTone.s_Instance.packageList.Count; i++)
            {
                ProtoPackageList protoPackage = RootSingleTone.s_Instance.packageList[i];
                
                if (File.Exists(RootSingleTone.s_Instance.persistantPath + "/package/" + protoPackage.ImgName) == false)
                {
                    LogoSceneManager.s_Instance.SettingStateText(Translation.GetStr(386));
                    LogoSceneManager.s_Instance.SettingLoading(0f, string.Empty);
                    LogoSceneManager.s_Instance.m_UIProgressBar.gameObject.SetActive(true);

                    WWW imgwww = new WWW(protoPackage.Url);
                    while (imgwww.isDone == false)
                    {
                        LogoSceneManager.s_Instance.SettingLoading(imgwww.progress, string.Empty);
                        yield return null;
                    }

                    if (string.IsNullOrEmpty(imgwww.error))
                    {
                        LogoSceneManager.s_Instance.SettingLoading(1f, string.Empty);
                        File.WriteAllBytes(RootSingleTone.s_Instance.persistantPath + "/package/" + protoPackage.ImgName, imgwww.bytes);
                        yield return null;
                    }
                    else
                    {
                        /// Package 이미지 다운로드 오류나면 넘어가지 않고 무한대기 상태로 만들어줌
                        DBG.Log("Package Image Download Fail.");
                        EpicTales.s_Instance.warningPopup.gameObject.SetActive(true);
                        EpicTales.s_Instance.warningPopup.Setting(ConnectWarningState_E.MovieError, string.Empty);
                        RootSingleTone.s_Instance.bConnectTry = true; // 재접속 버튼을 하면 값이 리셋

                        while (RootSingleTone.s_Instance != null && RootSingleTone.s_Instance.bConnectTry)
                        {
                            yield return null;
                        }
                        if (RootSingleTone.s_Instance != null)
                        {
                            StartCoroutine(CoLoadImage(false)); // 재접속을 하기위해 다운로드 펑션에 다시
                        }

                        yield break;
                    }
                }
            }
            NextStep();
        }
    }

	/// <summary>
	/// Called by name through SendMessage from coMovieDown, so renaming this method would quietly
	/// disconnect the timeout warning.
	/// </summary>
	void OnTimeoutDownloadMovie(WWW www)
	{
		DBG.Log("OnTimeoutDownloadMovie.");
		StartCoroutine(coPopupWarning(www));
	}

	/// <summary>
	/// Only shows the PatchWarning popup. The download carries on, and nothing here waits for the
	/// player.
	/// </summary>
	IEnumerator coPopupWarning(WWW www)
	{
		EpicTales.s_Instance.warningPopup.gameObject.SetActive(true);
		EpicTales.s_Instance.warningPopup.Setting(ConnectWarningState_E.PatchWarning, string.Empty);

		yield break;
	}

    IEnumerator coPatchDown(bool forceWifi = true)
    {
        // Limits Unity's asset-bundle cache to 838860800 bytes, which is 800 MiB.
        Caching.maximumAvailableDiskSpace = 838860800L;

        // forceWifi is handed to the patcher. A Wi-Fi failure comes back as WifiConnectionFaild.
        BundleResources.PatchProgress patch = BundleResources.InitializePatch(RootSingleTone.PatchPath, forceWifi);
        yield return null;

        bool bDownloading = false;

        // Polls the patch once per frame until it reports Done. bDownloading keeps the mode of the
        // last frame, which the completion branch uses to choose its display.
        while (patch.ProgressCode != BundleResources.PatchProgressCode.Done)
        {
            if(patch.isDownloading)
            {
                bDownloading = true;
                LogoSceneManager.s_Instance.SettingStateText(Translation.GetStr(387)); //patching.. 실제 다운로드를 진행하고있을때
                LogoSceneManager.s_Instance.m_UIProgressBar.gameObject.SetActive(true);
                LogoSceneManager.s_Instance.SettingLoading(patch.PerFileProgress, patch.ProgressCounter);
            }
            else
            {
                bDownloading = false;
                string progress = string.Empty;
                if (!string.IsNullOrEmpty(patch.ProgressCounter))
                {
                    progress = string.Format("({0})", patch.ProgressCounter);
                }
                LogoSceneManager.s_Instance.m_UIProgressBar.gameObject.SetActive( false );
                LogoSceneManager.s_Instance.SettingStateText(string.Format("{0}{1}", Translation.GetStr(385), progress)); //parsing..
            }
            
            yield return null;
        }

        if (patch.Aborted)
        {
            // The popup code is the error enum value plus 300, so error 5 shows "(CODE : 305)".
            int code = (int)patch.ErrorCode + 300;
            if(patch.ErrorCode == BundleResources.PatchErrorCode.WifiConnectionFaild)
            {
                EpicTales.s_Instance.warningPopup.gameObject.SetActive(true);
                EpicTales.s_Instance.warningPopup.Setting(ConnectWarningState_E.WifiConnectionFaild, string.Empty);
                RootSingleTone.s_Instance.bPatchTry = true;
                while (RootSingleTone.s_Instance != null && RootSingleTone.s_Instance.bPatchTry)
                    yield return null; // 확인 및 재도전을 누르면 다시패치시도

                if (RootSingleTone.s_Instance != null)
                    StartCoroutine(coPatchDown(RootSingleTone.s_Instance.bWifiMode));
            }
            else
            {
                BundleResources.PatchErrorCode error = patch.ErrorCode;
                string errorString = patch.ErrorString;
                ConnectWarningState_E warningState = ConnectWarningState_E.PatchError;
                if (patch.ErrorCode == BundleResources.PatchErrorCode.NotEnoughSpace)
                {
                   warningState = ConnectWarningState_E.PatchNotEnoughSpace;
                }

                EpicTales.s_Instance.warningPopup.gameObject.SetActive(true);
                // NotEnoughSpace gets its own message. Every other error shows the generic patch
                // error along with the code.
                EpicTales.s_Instance.warningPopup.Setting(warningState, "(CODE : " + code + ")");
                RootSingleTone.s_Instance.bPatchTry = true;
                while (RootSingleTone.s_Instance != null && RootSingleTone.s_Instance.bPatchTry)
                    yield return null; // 확인 및 재도전을 누르면 다시패치시도

                if (RootSingleTone.s_Instance != null)
                    StartCoroutine(coPatchDown(forceWifi));
            }
        }
        else
        {
            yield return null;

            // If the last frame was downloading, the progress stays on screen, the
            // first-time-experience step is recorded and the version-check time is refreshed.
            if (!bDownloading)
            {
                string progress = string.Empty;
                if (!string.IsNullOrEmpty(patch.ProgressCounter))
                {
                    progress = string.Format("({0})", patch.ProgressCounter);
                }
                LogoSceneManager.s_Instance.SettingStateText(string.Format("{0}{1}", Translation.GetStr(385), progress));
            }
            else
            {
                LogoSceneManager.s_Instance.SettingLoading(patch.PerFileProgress, patch.ProgressCounter);
                EpicTales.s_Instance.SetFirstTimeExperience("N02_Patch"); //최초로딩 진행상황
                RootSingleTone.s_Instance.fVersionCheckTime = TimeManager.realtimeSinceStartup;

            }

            yield return new WaitForSeconds(0.2f);

            // Review builds skip the movie, ads and package stages and go directly to the next
            // scene step.
            if (NetworkMgr.isReviewVer)
            {
                NextStep();
            }
            else
            {
                MovieDown();
            }
        }
    }

    void NextStep()
    {
        LogoSceneManager.s_Instance.NextProcess();
    }

    /// <summary>
    /// Accepts only a name that is not empty, is not "." or "..", and contains no separator or
    /// invalid file-name character. This keeps the name a single entry inside its folder.
    /// </summary>
    private static bool IsPlainFileName(string name)
    {
        return !string.IsNullOrEmpty(name)
            && name != "." && name != ".."
            && name.IndexOf('/') < 0 && name.IndexOf('\\') < 0
            && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
    }
}
