/*
 * Supplies the default dashboard layout as one fixed compressed string, returned by a single
 * method that has no parameters and keeps no state.
 */
namespace TPlus.Wrapper.DashboardManagement
{
    public class DefaultDashboard
    {
        /// <summary>
        /// Each call returns the same literal. A caller must decompress it before use, and changing
        /// the default layout means replacing the whole string with newly compressed data.
        /// </summary>
        public string GetCompressed()
        {
            // The literal cannot be edited by hand, since changing even one character corrupts the
            // compressed content.
            return "H4sIAAAAAAAEAO1YXW/bNhR9L9D/YGgvG+AMkly7tt4Mp/WCpWuQaC2wog+0dG0RkUmBpJIYRYACe9nPKQa06MM+HvoHnH+0S33ElkJZabYi2DDAgGyeQ+reo3OpS795+KDTsfaJjGaciFBaXueVHup03uQXRH8gS8Bxy/OmIMlSffptBkLSIFJW95o0FTxNTiCGQFHOkH49H8F8HMKMdBAiane34GN+Xh+a8DhdMgPxJCF62LlJLpESuNwE95KGC1A6OZbGcT5cwjfzXP959Xb9bv3r+o/17+t3V2+vfr76Zf0ev39cv7+/jN3GjPvdxhuzOa8Ghgyqo7Gm069sq1sBkgzRClXHWaHLVKRJAqzztTscjLpOf9j/praC4jz2aXI7Mg0y1TASp4ZERE4iGutolEihCvJUPZ8f0gCY1FHNSSxrjIQIYOqQSqWXt7u11eeY4BFR0VaU1oZwudM+rzbEqqjPOFORPKEsAJ+HZIXc3qB63wP5lF5AuE8UHBO2aAg+45woIpQm6hhd2xnt2YM9t++7rmfb+PnJMkx6wsLORDELORNdumVKaHS0iSOZgH1ULayx/ldyClbvZrQ4a/Vxx9MA0ocBGW0+key+iawV7mYK9Lyj6WCgaxNAqu5mXC+/0GpQfNSnf/195hkGdUrZoVd7My5Uffq7l/7bwZR7fw+opXaSiyTlN+M0Xz3bcj5viNta2GctvW8bxAiLt2/GSp0xZ959h/x/PcF/QMxB3SHBjsQn6eMHFqtWLDcSWbeBubqxiX/b99njPxk/Pd/qea3s993YFX5vyOdr7RJ5mDYJZ8QZ4t7Uad1vjLmGWOSFS7adgbHwUXcLzVBkxxpXP84kGzcPMosaJZ3l9GrGALzHIlRHTCh0RQZay3l8ieLSzAdNNasTPi7oRQYRX0z0qvGNgcL6TdRZjT3iRUGEMuLLYS4DTMV5Jg0kr5Bcg6HzVxNvmZK4uHI32dPDjZy+jm++j2ky09q3n1SObRLrYwvZEip55gpUseLyLX27arc+mIE5ITGeCFMegNnLuqkMenMr2oIsYpiTZSa5G3MaeNBtbFy4oQlnxPIZ7+pH0fWfgPRp5j+xvHXtkfiY/qqBYcBu83Pxo35WOAatfp+1jqTdsTbs4u5uSu3WDtTMbHijLSHQVfcdTIWtRSC7UAQvhonZML6CxRBuGuqOqq3Wt1ev8S/MJ3fPG6XxBZnhy+0/+A+F5+g0a4wYKHaxyqT59kBL+1bnqy+uMUyxQdEy4RN5eXYdd9Q4afi5ARk8YmcVQ+UughA7YM8pSBfqOw4cPLv8Cwv93dNQSAAA=";
        }

    }
}
