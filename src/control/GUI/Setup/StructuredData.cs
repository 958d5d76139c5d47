using System;

namespace CALRIVEX.control.GUI.Setup
{
    /// <summary>
    /// インストール情報参照構造体
    /// </summary>
    public struct InstallationInfo
    {
        /// <summary>
        /// 暗号化済みバージョン
        /// </summary>
        public string EncryptedVersion;

        /// <summary>
        /// プロダクトカテゴリ
        /// </summary>
        public string ProductCategory;

        /// <summary>
        /// モデルコード
        /// </summary>
        public string ModelCode;

        /// <summary>
        /// 出荷先コード
        /// </summary>
        public int DestinationsCode;
    }

    /// <summary>
    /// ソフトウェア情報参照構造体
    /// </summary>
    public struct RegistKeyInfoMain
    {
        /// <summary>
        /// レジストキー
        /// </summary>
        public string RegistKey;

        /// <summary>
        /// 登録番号
        /// </summary>
        public string RegistrationNo;

        /// <summary>
        /// 製品番号
        /// </summary>
        public string ProductNo;

        /// <summary>
        /// カテゴリ
        /// </summary>
        public int Category;

        /// <summary>
        /// SEMカテゴリ
        /// </summary>
        public int SoftCategory;

        /// <summary>
        /// 出荷先コード
        /// </summary>
        public int Destinations;

        ///<summary>
        /// 登録日時
        /// </summary>
        public System.DateTime RegistrationDate;

        /// <summary>
        /// 登録実行有無
        /// </summary>
        public int RegistrationExistence;
    }

    /// <summary>
    /// 機能情報参照構造体
    /// </summary>
    public struct RegistKeyInfoOption
    {
        /// <summary>
        /// レジストキー
        /// </summary>
        public string RegistKey;

        /// <summary>
        /// 登録番号
        /// </summary>
        public string RegistrationNo;

        /// <summary>
        /// 製品番号
        /// </summary>
        public string ProductNo;

        /// <summary>
        /// カテゴリ
        /// </summary>
        public int Category;

        /// <summary>
        /// 機能情報
        /// </summary>
        public int Function;

        ///<summary>
        /// 登録日時
        /// </summary>
        public System.DateTime RegistrationDate;

        /// <summary>
        /// 登録実行有無
        /// </summary>
        public int RegistrationExistence;
    }

    public struct RegistKeyListInfo
    {
        /// <summary>
        /// レジストキー
        /// </summary>
        public string RegistKey;
        /// <summary>
        /// 製品番号
        /// </summary>
        public string ProductNo;

        /// <summary>
        /// カテゴリ
        /// </summary>
        public string Category;

        /// <summary>
        /// ステータス
        /// </summary>
        public string State;

        /// <summary>
        /// 登録実行有無
        /// </summary>
        public int RegistrationExistence;

        ///<summary>
        /// 登録日時
        /// </summary>
        public System.DateTime RegistrationDate;
    }
}
