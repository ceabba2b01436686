global using bbm = SocialErrorCode;
